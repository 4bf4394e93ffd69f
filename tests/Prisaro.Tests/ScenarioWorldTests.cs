using System.Collections.Generic;
using System.IO;
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.Type.Quest.Contextual;
using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Pathfinding;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using Assets.Source.Parser;
using Json.Parser;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.AiScript;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;
using UIManager.InputSystem;
using UIManager.Shape;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class ScenarioWorldTests
	{
		private static Graph<Nodable> Parse(string file)
		{
			DirectoryInfo dir = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, Path.Combine("Scenarios", file))))
			{
				dir = dir.Parent;
			}
			JSON json = new JSON();
			json.serialized = File.ReadAllText(Path.Combine(dir.FullName, Path.Combine("Scenarios", file)));
			return ScenarioGraphParser.Parse(json);
		}

		[Fact]
		public void ActorsAreCreatedMovedFollowedHiddenAndRemovedAndThePlayerIsTeleportedFrozenAndShownACutScene()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				new GameObject("Main Camera").AddComponent<Camera>();
				Graph<Nodable> graph = Parse("World.json");
				PlayerModel player = context.GetModel<PlayerModel>();
				List<bool> frozen = new List<bool>();
				player.lockMoveChanged.Bind(frozen.Add);
				List<ApplicationState> states = new List<ApplicationState>();
				context.GetModel<ApplicationModel>().applicationStateChanged.Bind(states.Add);
				ScenarioService service = context.GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
				List<bool> ends = new List<bool>();
				service.terminate.Bind(ends.Add);

				service.StartScenario(graph, new ContextualQuest(), context.gameObject);
				Assert.True(host.RunUntil(() => service.keyToAgent.ContainsKey("walker")));
				GameObject walker = service.keyToActor["walker"];
				Agent walkerAgent = service.keyToAgent["walker"];
				Assert.True(host.RunUntil(() => ends.Count > 0));

				Assert.Equal(new[] { true }, ends);
				Assert.Equal(new Vector3(5f, 0f, 5f), player.position);
				Assert.Equal(new[] { true, false }, frozen.ToArray());
				Assert.Equal(ControlDirMode.ACTIVE, context.GetModel<ApplicationModel>().controlDirMode);
				Assert.Equal(new[] { ApplicationState.CUT_SCENE, ApplicationState.IN_GAME }, states.ToArray());
				Assert.InRange(Vector3.Distance(walker.transform.position, player.position), 0f, 2f);
				Assert.False(walker.activeSelf);
				Assert.Null(player.environment.GetAgentById(walkerAgent.id));
				Assert.False(service.keyToActor.ContainsKey("walker"));
			}
		}

		[Fact]
		public void ATransitionScreenPlaysInAndOutThenAPictureOfTheActorIsTaken()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				UIModel ui = context.GetModel<UIModel>();
				Animator transition = GameHost.Unique<Animator, AnimatedUIElement>("Transition", AnimatedUIEnum.TRANSITION_SCREEN);
				GameHost.Field<Dictionary<string, string[]>>(transition, "_states")["Play"] = new[] { "Base Layer.TransitionIn", "Base Layer.TransitionOut" };
				Camera camera = GameHost.Unique<Camera, Prisaro.Mediator.UniqueCameraMediator>("Visibility", UniqueCameraId.VISIBILITY);
				camera.transform.position = new Vector3(0f, 0f, -10f);
				EngineLoop.Frame();
				List<bool> hidden = new List<bool>();
				context.GetModel<CameraModel>().uiHiddenForPicture.Bind(hidden.Add);
				ScenarioService service = context.GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
				List<bool> ends = new List<bool>();
				service.terminate.Bind(ends.Add);

				List<string> states = new List<string>();
				StateMachineWatcher watcher = transition.GetBehaviour<StateMachineWatcher>();
				System.Action<AnimatorStateInfo> record = delegate(AnimatorStateInfo info) { states.Add(info.IsName("TransitionIn") ? "in" : info.IsName("TransitionOut") ? "out" : "?"); };
				watcher.stateEnter.Bind(record);
				watcher.stateExit.Bind(record);

				service.StartScenario(Parse("Picture.json"), new ContextualQuest(), context.gameObject);
				Assert.True(host.RunUntil(() => states.Count == 4));
				Assert.Equal(new[] { "in", "in", "out", "out" }, states.ToArray());
				Assert.Equal(InteractiveUIEnum.NONE, ui.currentLock);
				Assert.Empty(ends);
				context.dispatcher.Dispatch(new MVCEvent(CameraEvent.SAVE_PICTURE));

				Assert.True(host.RunUntil(() => ends.Count > 0));
				Assert.Equal(new[] { true }, ends);
				Assert.Equal(new[] { true, false }, hidden.ToArray());
			}
		}

		[Fact]
		public void EachWatcherEndsWhenItsWatchedThingHappens()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				Graph<Nodable> graph = Parse("Watchers.json");
				Competition competition = new Competition();
				competition.starTimes = new[] { 60 };
				competition.lastTime = 45;
				context.GetModel<CompetitionModel>().competitions[7] = competition;
				ScenarioService service = context.GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
				List<bool> ends = new List<bool>();
				service.terminate.Bind(ends.Add);
				service.StartScenario(graph, new ContextualQuest(), context.gameObject);

				EventTrigger button = new GameObject("SpeedUp").AddComponent<EventTrigger>();
				context.GetModel<UIModel>().RegisterUIPart(InteractiveUIEnum.SPEED_UP_BUTTON, button.gameObject.AddComponent<RectTransform>());
				EngineLoop.Press(button.gameObject);
				InputEngine.instance.RegisterInputZone(900, new RectShape(0f, 0f, 100f, 100f));
				context.GetModel<InputModel>().RegisterInputZone(InputZoneEnum.CAMERA, 900);
				InputEngine.instance.Press(new Vector2(10f, 10f));
				InputEngine.instance.Release(new Vector2(10f, 10f));
				context.dispatcher.Dispatch(new MVCEvent<float>(PlayerEvent.SET_SPEED, 4.7f));
				Assert.True(host.RunUntil(() => context.GetModel<PlayerModel>().currentSpeed > 2f));
				context.dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE));
				foreach (PlayerJumpStateEnum state in new[] { PlayerJumpStateEnum.PREPARE, PlayerJumpStateEnum.JUMP, PlayerJumpStateEnum.IDLE })
				{
					context.dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, state));
				}
				context.dispatcher.Dispatch(new GroomingEvent(GroomingEvent.FULLY_CLEAN, 0, 0f));
				StandardPopup choice = new GameObject("Choice").AddComponent<StandardPopup>();
				choice.nameId = PopUpNames.CHOICE;
				choice.root = choice.gameObject;
				PopupManager.instance.RegisterView(choice);
				PopupManager.instance.PushView((int)PopUpNames.CHOICE);
				PopupManager.instance.PopView();
				Assert.True(host.RunUntil(() => !context.GetModel<PlayerModel>().isBraking));
				Assert.Empty(ends);
				context.dispatcher.Dispatch(new MVCEvent(PlayerEvent.END_WHEEDLE));

				Assert.True(host.RunUntil(() => ends.Count > 0));
				Assert.Equal(new[] { true }, ends);
			}
		}

		private static Agent Place(Environment environment, Vector3 position)
		{
			Agent agent = new Agent();
			agent.actor = new Actor(new GameObject("Agent"), new Engine());
			agent.actor.gameObject.transform.position = position;
			agent.AddModule(new LocomotionModule(agent.actor));
			environment.AddAgent(agent);
			return agent;
		}

		[Fact]
		public void RangesAreEnteredAtTheirEntryDistanceAndLeftOnlyPastTheirExitDistanceAndACatchFillsInsideAndDrainsOutside()
		{
			Environment environment = new Environment();
			Agent origin = Place(environment, Vector3.zero);
			Agent runner = Place(environment, new Vector3(20f, 0f, 0f));
			Signal.Signal<int> circleChanged = new Signal.Signal<int>();
			List<int> circles = new List<int>();
			circleChanged.Bind(circles.Add);
			Signal.Signal<float> catching = new Signal.Signal<float>();
			List<float> progress = new List<float>();
			catching.Bind(progress.Add);
			ReactiveModule reactive = new ReactiveModule();
			reactive.AddBehavior(new RangedReactiveBehaviour(new List<float> { 5f, 10f }, new List<float> { 7f, 12f }, origin, circleChanged));
			CatchAgentReactiveBehaviour catchBehaviour = new CatchAgentReactiveBehaviour(origin, 1f, 10f, 0.5f, catching);
			reactive.AddBehavior(catchBehaviour);
			runner.AddModule(reactive);
			List<object> removedBehaviours = new List<object>();
			reactive.behaviourRemoved.Bind(removedBehaviours.Add);

			foreach (float x in new[] { 20f, 9f, 11f, 13f, 4f })
			{
				runner.actor.gameObject.transform.position = new Vector3(x, 0f, 0f);
				environment.Update(0.25f);
			}
			for (int i = 0; i < 4; i++)
			{
				environment.Update(0.25f);
			}

			Assert.Equal(new[] { 2, 1, 2, 0 }, circles.ToArray());
			Assert.Equal(new[] { 0.25f, 0.125f, 0f, 0.25f, 0.5f, 0.75f, 1f }, progress.ToArray());
			Assert.Equal(new object[] { catchBehaviour }, removedBehaviours.ToArray());
		}

		[Fact]
		public void ATouchZoneIsEnteredAndLeftByThePlayerTeamOnlyAndSkipsAFrameWhenAsked()
		{
			Environment environment = new Environment();
			Agent npc = Place(environment, Vector3.zero);
			Agent player = Place(environment, new Vector3(30f, 0f, 0f));
			Place(environment, new Vector3(0f, 0f, 11f));
			environment.GetTeamByName(TouchModule.TOUCHER_TEAM).Add(player);
			Contact contact = new Contact();
			contact.clickableDistance = 5f;
			contact.offset = new Vector3(0f, 0f, 10f);
			TouchModule touch = new TouchModule(contact);
			npc.AddModule(touch);
			List<string> zone = new List<string>();
			touch.enterClickZone.Bind(delegate(TouchModule module) { zone.Add("enter"); });
			touch.exitClickZone.Bind(delegate(TouchModule module) { zone.Add("exit"); });

			touch.ForceClickAreaComputation();
			player.actor.gameObject.transform.position = new Vector3(3f, 0f, 10f);
			touch.SkipNextFrame();
			environment.Update(0.1f);
			Assert.Empty(zone);
			environment.Update(0.1f);
			player.actor.gameObject.transform.position = new Vector3(3f, 0f, 0f);
			environment.Update(0.1f);

			Assert.Equal(new[] { "enter", "exit" }, zone.ToArray());
		}

		[Fact]
		public void AnAgentWalksAPathToItsEndAndTheShortestRouteBetweenMapsIsTaken()
		{
			Environment environment = new Environment();
			Agent walker = Place(environment, Vector3.zero);
			walker.GetModule<LocomotionModule>().engine.maxSpeed = 10f;
			walker.GetModule<LocomotionModule>().engine.acceleration = 100f;
			walker.GetModule<LocomotionModule>().Restore();
			NavigationModule navigation = new NavigationModule();
			walker.AddModule(navigation);
			Graph<Vector3> path = new Graph<Vector3>(true);
			path.FillFromList(new List<Vector3> { new Vector3(0f, 0f, 5f), new Vector3(5f, 0f, 5f) });
			List<Vector3> waypoints = new List<Vector3>();
			navigation.WaypointChanged.Bind(delegate(GraphNode<Vector3> node) { waypoints.Add(node.Content); });
			int reached = 0;
			navigation.DestinationReached.Bind(delegate(NavigationModule module) { reached++; });

			navigation.FollowPath(path);
			for (int i = 0; i < 60; i++)
			{
				environment.Update(0.1f);
			}

			Assert.Equal(new[] { new Vector3(0f, 0f, 5f), new Vector3(5f, 0f, 5f) }, waypoints.ToArray());
			Assert.Equal(1, reached);
			Assert.Equal(new Vector3(5f, 0f, 5f), walker.position);

			Graph<int> maps = new Graph<int>(false);
			for (int i = 0; i < 4; i++)
			{
				maps.AddNode(new GraphNode<int>(i));
			}
			maps.BindNodes(maps.Nodes[0], maps.Nodes[1], 1f, null);
			maps.BindNodes(maps.Nodes[1], maps.Nodes[2], 1f, null);
			maps.BindNodes(maps.Nodes[0], maps.Nodes[2], 5f, null);
			Assert.Equal(new[] { maps.Nodes[1], maps.Nodes[2] }, AStar<int>.GetPath(maps.Nodes[0], maps.Nodes[2]).ToArray());
			Assert.Null(AStar<int>.GetPath(maps.Nodes[0], maps.Nodes[3]));
		}
	}
}
