using System;
using System.Collections.Generic;
using System.IO;
using Assets.Source.Parser;
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.Type.Enum.Quest;
using Assets.Source.Type.Quest.Contextual;
using Assets.Source.Type.Scenario;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using AvocadowEditor.Tools.NodeEditor;
using Json.Parser;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using QuestTool.Enum;
using QuestTool.Parser;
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
		private static JSON Read(string name)
		{
			JSON json = new JSON();
			json.serialized = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../Scenarios/" + name + ".json"));
			return json;
		}

		private static List<bool> Run(MainContext context, string name, AbstractQuest quest)
		{
			ScenarioService service = context.GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
			List<bool> ends = new List<bool>();
			service.terminate.Bind(ends.Add);
			service.StartScenario(ScenarioGraphParser.Parse(Read(name)), quest, context.gameObject);
			return ends;
		}

		[Fact]
		public void AScenarioFileIsParsedIntoItsNodesAndConnectionsAndAnUnknownNodeTypeIsRefused()
		{
			Graph<Nodable> graph = ScenarioGraphParser.Parse(Read("Time"));

			Assert.Equal(5, graph.Nodes.Count);
			TimerScenarioNode timer = (TimerScenarioNode)graph.Nodes[1].Content.decorated;
			Assert.Equal(1f, timer.time);
			Assert.Equal(TimerTypeEnum.OWNION, timer.timerType);
			GraphEdge<Nodable> countDownEnd = graph.Nodes[3].Edges[0];
			Assert.Same(graph.Nodes[4], countDownEnd.endNode);
			Assert.Equal(1, ((NodeConnection)countDownEnd.content).output);
			Assert.Throws<KeyNotFoundException>(() => ScenarioGraphParser.Parse(Read("UnknownNode")));
		}

		[Fact]
		public void AStoryQuestFileIsParsedWithItsKindScenariosRequirementsAndSynchronization()
		{
			StoryQuest quest = QuestParser.Parse(Read("StoryQuest"));

			Assert.IsType<GotoStoryQuest>(quest);
			Assert.Equal(QuestType.GO_TO, quest.type);
			Assert.Equal(7, quest.uid);
			Assert.Equal(QuestSyncEnum.OBJECTIVE | QuestSyncEnum.STATE, quest.synchronized);
			Assert.Equal(new[] { 1, 2, 3 }, new[] { quest.requirements.jump, quest.requirements.speed, quest.requirements.stamina });
			Assert.Equal(3, quest.scenario.Nodes.Count);
			Assert.Equal(2, quest.preScenario.Nodes.Count);
		}

		[Fact]
		public void ValuesReachTheNodesThatReadThemAndTheBranchesFollowThem()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				ContextualQuest quest = new ContextualQuest();

				List<bool> ends = Run(context, "Values", quest);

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
				ContextualQuest quest = new ContextualQuest();
				List<bool> ends = Run(context, "Time", quest);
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
		public void UINodesShowUpdateWithATranslatedStringLockHighlightAndHideTheirElementsOnceTheyExistAndPopupsGoOnWithTheirButtons()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				UIModel uiModel = context.GetModel<UIModel>();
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

				List<bool> ends = Run(context, "UI", new ContextualQuest());
				Text text = GameHost.Unique<Text>("Timer", (uint)UniqueTextId.TIMER);

				Assert.True(text.gameObject.activeSelf);
				Assert.Equal("Information", text.text);
				Assert.Empty(ends);

				RectTransform speedUp = new GameObject("SpeedUp").AddComponent<RectTransform>();
				speedUp.SetParent(new GameObject("Canvas").AddComponent<RectTransform>());
				RectTransform halo = GameHost.Unique<RectTransform>("Halo", (uint)UniqueRectTransformsUIPart.HALO);
				uiModel.RegisterUIPart(InteractiveUIEnum.SPEED_UP_BUTTON, speedUp);

				Assert.Same(speedUp, halo.parent);
				Assert.False(halo.gameObject.activeSelf);
				Assert.False(text.gameObject.activeSelf);
				Assert.Equal(InteractiveUIEnum.NONE, uiModel.currentLock);
				Assert.Equal(InventoryUIMainState.RIDER_ITEM_TAB, context.GetModel<InventoryUIModel>().inventoryMainState);
				Assert.False(itemPanelZone.enabled);
				Assert.True(popup.root.activeSelf);
				Assert.Empty(ends);

				EngineLoop.Press(popup.validationButton.gameObject);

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
				ContextualQuest quest = new ContextualQuest();

				List<bool> ends = Run(context, "Quest", quest);

				Assert.Equal(new[] { false }, ends);
				Assert.Equal(QuestState.FAILURE, quest.state);
				Assert.Equal(5, quest.objective.mask);
				Assert.Equal(new[] { Vector3.zero }, quest.objective.destinations);
				Assert.Equal(2, context.GetModel<SharedQuestDataModel>().storyQuestObjectives);
				Assert.Equal(400, context.GetModel<CurrencyModel>().softCurrency);
			}
		}

		[Fact]
		public void ADialogNodePlaysItsDialogFromItsFileAndItsLastLineGoesOnToCloseItAndEndTheQuest()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				DialogModel dialogs = context.GetModel<DialogModel>();
				List<uint> ended = new List<uint>();
				dialogs.dialogEnded.Bind(ended.Add);

				List<bool> ends = Run(context, "Dialog", new ContextualQuest());

				Assert.Equal(1u, dialogs.currentDialog.uid);
				Assert.Equal("Welcome", dialogs.currentDialog.currentLine.localizedTextId);
				Assert.Empty(ends);

				context.dispatcher.Dispatch(new DialogEvent(DialogEvent.LAST_LINE_REACHED, 1, true));

				Assert.Equal(new uint[] { 1 }, ended);
				Assert.Null(dialogs.currentDialog);
				Assert.Equal(new[] { true }, ends);
			}
		}
	}
}
