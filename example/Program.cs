using System;
using System.Threading;
using GameServer;
using Prisaro.Context;
using Prisaro.Model;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prisaro.Example
{
	/// <summary>
	/// Does Unity's part for the game: starts the server stand-in on a free loopback port and points the game at
	/// it, puts the first scene's context on a game object, runs frames, and when the game loads a scene puts
	/// that scene's context on a new game object. Stops once the map scene has started, or after a minute.
	/// </summary>
	public static class Program
	{
		private const int MAX_FRAMES = 3000;
		private static bool _mapStarted;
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
			for (int frame = 0; frame < MAX_FRAMES && !_mapStarted; frame++)
			{
				EngineLoop.Frame();
				Thread.Sleep(20);
			}
			server.Dispose();
			return _mapStarted ? 0 : 1;
		}

		private static void StartOpeningScreen()
		{
			OpeningScreenContext context = new GameObject("OpeningScreen").AddComponent<OpeningScreenContext>();
			_userModel = context.GetModel<UserModel>();
			_currencyModel = context.GetModel<CurrencyModel>();
		}

		private static void SceneLoadedHandler(Scene scene, LoadSceneMode mode)
		{
			Console.WriteLine("scene loaded: " + scene.name + " (" + mode + ")");
			if (scene.name == "0")
			{
				StartOpeningScreen();
			}
			else if (MapModel.MAP_NAMES.ContainsValue(scene.name))
			{
				Console.WriteLine("player " + _userModel.playerId + (_userModel.firstConnection ? " (new)" : "") + ": " + _currencyModel.softCurrency + " soft, " + _currencyModel.hardCurrency + " hard currency");
				Console.WriteLine("map scene asked for; no context is written for it yet");
				_mapStarted = true;
			}
		}
	}
}
