using System;
using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Ownion.Model;
using System.Threading;
using GameServer;
using Prisaro.Context;
using Prisaro.Controller;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Service;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prisaro.Example
{
	public static class Program
	{
		private const int MAX_FRAMES = 3000;
		private const string CUSTOMIZATION_SCENE = "FirstCustomizationScene";
		private static MainContext _mainContext;
		private static UserModel _userModel;
		private static CurrencyModel _currencyModel;

		public static int Main(string[] args)
		{
			Server server = new Server(new GameData());
			server.Start(Server.FreePort());
			Environment.SetEnvironmentVariable("PRISARO_SERVER_URL", server.url);
			Console.WriteLine("server stand-in at " + server.url);

			SceneManager.sceneLoaded += SceneLoadedHandler;
			StartOpeningScreen();
			for (int frame = 0; frame < MAX_FRAMES && !StartQueueDone(); frame++)
			{
				EngineLoop.Frame();
				Thread.Sleep(20);
			}
			server.Dispose();
			if (!StartQueueDone())
			{
				return 1;
			}
			HorsesModel horses = _mainContext.GetModel<HorsesModel>();
			Vector3 start = _mainContext.GetModel<PlayerModel>().position;
			Console.WriteLine("map " + _mainContext.sceneId + ": " + horses.horses.Count + " horse(s), riding horse " + horses.GetCurrentHorse().id + " from (" + start.x + ", " + start.y + ", " + start.z + "); " + _currencyModel.softCurrency + " soft, " + _currencyModel.hardCurrency + " hard currency; " + _mainContext.GetModel<CompetitionModel>().competitions.Count + " competition(s); application state " + _mainContext.GetModel<ApplicationModel>().applicationState);
			Console.WriteLine("start queue done: daily reward day " + _mainContext.GetModel<DailyRewardModel>().dailyRewardCollectedDay + " collected, " + _mainContext.GetModel<CrossRewardModel>().questIdCrossRewards.Count + " cross reward(s), " + _mainContext.GetService<DuplicatedItemsService>().duplicatedItemCount + " duplicated item(s)");
			return 0;
		}

		private static void StartOpeningScreen()
		{
			OpeningScreenContext context = new GameObject("OpeningScreen").AddComponent<OpeningScreenContext>();
			_userModel = context.GetModel<UserModel>();
			_currencyModel = context.GetModel<CurrencyModel>();
		}

		private static bool MapFilled()
		{
			return _mainContext != null && _mainContext.GetModel<HorsesModel>().state == ModelState.READY;
		}

		private static bool StartQueueDone()
		{
			return MapFilled() && _mainContext.GetModel<StartingApplicationModel>().state == ModelState.READY;
		}

		private static void SceneLoadedHandler(Scene scene, LoadSceneMode mode)
		{
			Console.WriteLine("scene loaded: " + scene.name + " (" + mode + ")");
			if (scene.name == "0")
			{
				StartOpeningScreen();
			}
			else if (scene.name == CUSTOMIZATION_SCENE)
			{
				new GameObject(scene.name).AddComponent<CustomizationContext>();
			}
			else if (MapModel.MAP_NAMES.ContainsValue(scene.name))
			{
				Console.WriteLine("player " + _userModel.playerId + (_userModel.firstConnection ? " (new)" : "") + " signed in");
				GameObject root = new GameObject(scene.name);
				root.SetActive(false);
				_mainContext = root.AddComponent<MainContext>();
				foreach (KeyValuePair<MapEnum, string> map in MapModel.MAP_NAMES)
				{
					if (map.Value == scene.name)
					{
						_mainContext.sceneId = map.Key;
					}
				}
				root.SetActive(true);
			}
			else if (scene.name == CompetitionContext.COMPETITION_SCENE)
			{
				_mainContext = new GameObject(scene.name).AddComponent<CompetitionContext>();
			}
			else if (scene.name == VisitingPaddockController.VISITING_PADDOCK_SCENE)
			{
				new GameObject(scene.name).AddComponent<VisitingPaddockContext>();
			}
			else if (scene.name == "UIScene")
			{
				ChallengeManagerMediator challenges = new GameObject("Challenges").AddComponent<ChallengeManagerMediator>();
				challenges.challengeHalo = new GameObject("Challenge halo");
				challenges.exclaMarkTemplate = new GameObject("Exclamation mark");
				challenges.dialogMarkTemplate = new GameObject("Dialog mark");
				Assets.Source.Asset.NPC agrea = new Assets.Source.Asset.NPC();
				agrea.npcPrefabPath = "Prefabs/NPC/Agrea";
				agrea.npcPrefab = Resources.Load<GameObject>(agrea.npcPrefabPath);
				challenges.npcLibrary = new Assets.Source.Asset.NPCLibrary();
				challenges.npcLibrary.npcs.Add(agrea);
				new GameObject("Puzzle pieces").AddComponent<PuzzlePieceManagerMediator>();
			}
		}
	}
}
