using System.Collections.Generic;
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.Type.Quest.Contextual;
using Assets.Source.Type.Scenario;
using Assets.Source.Type.Scenario.ControlScenario;
using Assets.Source.Type.Scenario.DataScenario;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using AvocadowEditor.Tools.NodeEditor;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using QuestTool.Enum;
using QuestTool.Scenario;
using QuestTool.Type;
using UIManager;
using UIManager.InputSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class ScenarioTests
	{
		private static T Add<T>(Graph<Nodable> graph, Nodable nodable) where T : ScenarioNode
		{
			graph.AddNode(new GraphNode<Nodable>(nodable));
			return (T)nodable.decorated;
		}

		private static void Link(Graph<Nodable> graph, int parent, int child, int exit, int entry)
		{
			graph.BindNodes(graph.Nodes[parent], graph.Nodes[child], 0, new NodeConnection(exit, entry));
		}

		private static void Int(Graph<Nodable> graph, int value)
		{
			Add<NativeTypeScenarioNode>(graph, NativeTypeScenarioNode.Create()).intValue = value;
		}

		private static List<bool> Run(MainContext context, Graph<Nodable> graph, AbstractQuest quest)
		{
			ScenarioService service = context.GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
			List<bool> ends = new List<bool>();
			service.terminate.Bind(ends.Add);
			service.StartScenario(graph, quest, context.gameObject);
			return ends;
		}

		[Fact]
		public void ValuesReachTheNodesThatReadThemAndTheBranchesFollowThem()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				Graph<Nodable> graph = new Graph<Nodable>(true);
				Add<StartScenarioNode>(graph, StartScenarioNode.Create());
				Int(graph, 3);
				Int(graph, 4);
				Add<AddScenarioNode>(graph, AddScenarioNode.Create());
				Int(graph, 2);
				Add<MultScenarioNode>(graph, MultScenarioNode.Create());
				Add<ValueComparaisonScenarioNode>(graph, ValueComparaisonScenarioNode.Create()).intValue = 14;
				Add<FloatListScenarioNode>(graph, FloatListScenarioNode.Create()).list.AddRange(new[] { 0.5f, 2.5f });
				Int(graph, 1);
				Add<ExtractFloatScenarioNode>(graph, ExtractFloatScenarioNode.Create());
				ValueComparaisonScenarioNode floatComparaison = Add<ValueComparaisonScenarioNode>(graph, ValueComparaisonScenarioNode.Create());
				floatComparaison.dataType = DataTypeEnum.FLOAT;
				floatComparaison.floatValue = 2.5f;
				Add<AndScenarioNode>(graph, AndScenarioNode.Create());
				Add<ChangeQuestStateScenarioNode>(graph, ChangeQuestStateScenarioNode.Create());
				Add<EndScenarioNode>(graph, EndScenarioNode.Create());
				Add<ChangeQuestStateScenarioNode>(graph, ChangeQuestStateScenarioNode.Create()).newState = QuestState.FAILURE;
				Add<CounterScenarioNode>(graph, CounterScenarioNode.Create());
				Add<AccumulatorScenarioNode>(graph, AccumulatorScenarioNode.Create()).isScore = true;
				Add<SubstractScenarioNode>(graph, SubstractScenarioNode.Create());
				Int(graph, 1);
				Add<ValueComparaisonScenarioNode>(graph, ValueComparaisonScenarioNode.Create()).comparaisonType = ComparaisonTypeEnum.EQUAL;
				Add<OrScenarioNode>(graph, OrScenarioNode.Create());
				Add<MapScenarioNode>(graph, MapScenarioNode.Create());
				Link(graph, 21, 11, (int)context.GetModel<MapModel>().sceneId, 0);
				foreach (int start in new[] { 1, 2, 4, 7, 8, 15, 18, 21 })
				{
					Link(graph, 0, start, 0, 0);
				}
				int[] links = { 1, 3, 0, 0, 2, 3, 0, 1, 3, 5, 0, 0, 4, 5, 0, 1, 5, 6, 0, 0, 7, 9, 0, 1, 8, 9, 0, 0, 9, 10, 0, 0,
					6, 11, 0, 0, 10, 11, 0, 0, 6, 14, 1, 0, 10, 14, 1, 0, 11, 12, 0, 0, 12, 13, 0, 0, 14, 13, 0, 0,
					15, 16, 0, 0, 16, 17, 0, 0, 18, 17, 0, 1, 17, 19, 0, 0, 19, 20, 0, 0, 19, 14, 1, 0, 20, 11, 0, 0 };
				for (int i = 0; i < links.Length; i += 4)
				{
					Link(graph, links[i], links[i + 1], links[i + 2], links[i + 3]);
				}
				ContextualQuest quest = new ContextualQuest();

				List<bool> ends = Run(context, graph, quest);

				Assert.Equal(new[] { true }, ends);
				Assert.Equal(QuestState.SUCCESS, quest.state);
				Assert.Equal(1, quest.lastScore);
				Assert.False(context.GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL).isStarted);
			}
		}

		[Fact]
		public void TimersAndCountDownsEndOnTheFramesClockAndAWaitEndsOnItsApplicationState()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				Graph<Nodable> graph = new Graph<Nodable>(true);
				Add<StartScenarioNode>(graph, StartScenarioNode.Create());
				TimerScenarioNode timer = Add<TimerScenarioNode>(graph, TimerScenarioNode.Create());
				timer.time = 1f;
				timer.timerType = TimerTypeEnum.OWNION;
				Add<WaitApplicationStateScenarioNode>(graph, WaitApplicationStateScenarioNode.Create()).state = ApplicationState.STORE;
				Add<CountDownScenarioNode>(graph, CountDownScenarioNode.Create()).numSeconds = 1;
				Add<EndScenarioNode>(graph, EndScenarioNode.Create());
				Link(graph, 0, 1, 0, 0);
				Link(graph, 1, 2, 0, 0);
				Link(graph, 2, 3, 0, 0);
				Link(graph, 3, 4, 1, 0);
				ContextualQuest quest = new ContextualQuest();
				List<bool> ends = Run(context, graph, quest);
				float start = Time.time;
				host.RunUntil(() => Time.time - start >= 1.5f);
				Assert.Empty(ends);

				start = Time.time;
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.STORE));
				Assert.True(host.RunUntil(() => ends.Count > 0));

				Assert.InRange(Time.time - start, 1.95f, 2.1f);
				Assert.Equal(QuestState.SUCCESS, quest.state);
			}
		}

		[Fact]
		public void UINodesShowUpdateLockAndHideTheirElementsOnceTheyExistAndPopupsGoOnWithTheirButtons()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				Graph<Nodable> graph = new Graph<Nodable>(true);
				Add<StartScenarioNode>(graph, StartScenarioNode.Create());
				Add<ShowUIScenarioNode>(graph, ShowUIScenarioNode.Create()).text = UniqueTextId.TIMER;
				Add<UpdateUIScenarioNode>(graph, UpdateUIScenarioNode.Create()).text = UniqueTextId.TIMER;
				Add<NativeTypeScenarioNode>(graph, NativeTypeScenarioNode.Create()).nativeType = NativeTypeEnum.STRING;
				((NativeTypeScenarioNode)graph.Nodes[3].Content.decorated).strValue = "Go";
				Add<LockUIScenarioNode>(graph, LockUIScenarioNode.Create()).uiPart = InteractiveUIEnum.SPEED_UP_BUTTON;
				Add<HideUIScenarioNode>(graph, HideUIScenarioNode.Create()).text = UniqueTextId.TIMER;
				Add<UnlockUIScenarioNode>(graph, UnlockUIScenarioNode.Create());
				UpdateInventoryUIStateScenarioNode inventoryState = Add<UpdateInventoryUIStateScenarioNode>(graph, UpdateInventoryUIStateScenarioNode.Create());
				inventoryState.inventoryMainState = InventoryUIMainState.RIDER_ITEM_TAB;
				Add<EndScenarioNode>(graph, EndScenarioNode.Create());
				Add<LockItemPanelPagingScenarioNode>(graph, LockItemPanelPagingScenarioNode.Create());
				Add<ShowPopupScenarioNode>(graph, ShowPopupScenarioNode.Create()).popup = PopUpNames.CHOICE;
				Add<HidePopupScenarioNode>(graph, HidePopupScenarioNode.Create());
				int[] links = { 0, 1, 0, 0, 0, 3, 0, 0, 3, 2, 0, 1, 1, 2, 0, 0, 2, 4, 0, 0, 4, 5, 0, 0, 5, 6, 0, 0, 6, 7, 0, 0,
					7, 9, 0, 0, 9, 10, 0, 0, 10, 11, 1, 0, 11, 8, 0, 0 };
				for (int i = 0; i < links.Length; i += 4)
				{
					Link(graph, links[i], links[i + 1], links[i + 2], links[i + 3]);
				}
				UIModel uiModel = context.GetModel<UIModel>();
				Text text = new GameObject("Timer").AddComponent<Text>();
				text.gameObject.SetActive(false);
				InputZone itemPanelZone = InputEngine.instance.RegisterInputZone(9001, null);
				context.GetModel<InputModel>().itemPanelActiveZoneIds.Add(9001);
				GameObject popupObject = new GameObject("Choice");
				popupObject.SetActive(false);
				StandardPopup popup = popupObject.AddComponent<StandardPopup>();
				popup.nameId = PopUpNames.CHOICE;
				popup.root = new GameObject("ChoiceRoot");
				popup.validationButton = new GameObject("Validate").AddComponent<Button>();
				popupObject.SetActive(true);
				EngineLoop.Frame();

				List<bool> ends = Run(context, graph, new ContextualQuest());
				UniqueTextManager.instance.AddUniqueText((uint)UniqueTextId.TIMER, text);

				Assert.True(text.gameObject.activeSelf);
				Assert.Equal("Go", text.text);
				Assert.Empty(ends);

				uiModel.RegisterUIPart(InteractiveUIEnum.SPEED_UP_BUTTON, new GameObject("SpeedUp").AddComponent<RectTransform>());

				Assert.False(text.gameObject.activeSelf);
				Assert.Equal(InteractiveUIEnum.NONE, uiModel.currentLock);
				Assert.Equal(InventoryUIMainState.RIDER_ITEM_TAB, context.GetModel<InventoryUIModel>().inventoryMainState);
				Assert.False(itemPanelZone.enabled);
				Assert.True(popup.root.activeSelf);
				Assert.Empty(ends);

				popup.validationButton.onClick.Invoke();

				Assert.Equal(new[] { true }, ends);
				Assert.False(popup.root.activeSelf);
				Assert.True(itemPanelZone.enabled);
				InputEngine.instance.DeleteInputZone(9001);
			}
		}

		[Fact]
		public void QuestNodesDefineComputeAndValidateObjectivesWaitForEarnedCurrencyCheckHorsesAndStampsAndEndTheQuestOnTheBranchTaken()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				Graph<Nodable> graph = new Graph<Nodable>(true);
				Add<StartScenarioNode>(graph, StartScenarioNode.Create());
				Add<ComputeObjectiveScenarioNode>(graph, ComputeObjectiveScenarioNode.Create()).mask = 5;
				Add<ValidQuestObjectiveScenarioNode>(graph, ValidQuestObjectiveScenarioNode.Create()).objectiveId = 1;
				Add<IsObjectiveValidScenarioNode>(graph, IsObjectiveValidScenarioNode.Create()).mask = 2;
				Add<GrindSoftCurrencyScenarioNode>(graph, GrindSoftCurrencyScenarioNode.Create()).amount = 350;
				Add<AddCurrencyScenarioNode>(graph, AddCurrencyScenarioNode.Create()).softCurrency = 100;
				Add<PlayMusicScenarioNode>(graph, PlayMusicScenarioNode.Create());
				Add<HasStampScenarioNode>(graph, HasStampScenarioNode.Create()).mask = 1;
				Add<ChangeQuestStateScenarioNode>(graph, ChangeQuestStateScenarioNode.Create()).newState = QuestState.FAILURE;
				Add<EndScenarioNode>(graph, EndScenarioNode.Create());
				Add<HorseByRequirementScenarioNode>(graph, HorseByRequirementScenarioNode.Create()).jump = 1000;
				DefineQuestObjectiveScenarioNode define = Add<DefineQuestObjectiveScenarioNode>(graph, DefineQuestObjectiveScenarioNode.Create());
				define.objectiveId = 1;
				define.driveQuest = true;
				Link(graph, 0, 1, 0, 0);
				Link(graph, 1, 11, 0, 0);
				Link(graph, 11, 2, 0, 0);
				Link(graph, 11, 3, 1, 0);
				Link(graph, 3, 4, 0, 0);
				Link(graph, 3, 5, 0, 0);
				Link(graph, 4, 6, 0, 0);
				Link(graph, 6, 10, 0, 0);
				Link(graph, 10, 7, 1, 0);
				Link(graph, 7, 9, 0, 0);
				Link(graph, 7, 8, 1, 0);
				Link(graph, 8, 9, 0, 0);
				ContextualQuest quest = new ContextualQuest();

				List<bool> ends = Run(context, graph, quest);

				Assert.Equal(new[] { false }, ends);
				Assert.Equal(QuestState.FAILURE, quest.state);
				Assert.Equal(5, quest.objective.mask);
				Assert.Equal(new[] { Vector3.zero }, quest.objective.destinations);
				Assert.Equal(2, context.GetModel<SharedQuestDataModel>().storyQuestObjectives);
				Assert.Equal(400, context.GetModel<CurrencyModel>().softCurrency);
			}
		}
	}
}
