using Assets.Source.Type.Enum;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using QuestTool.Map;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prisaro.Controller
{
	public class TeleportController : AbstractController
	{
		private NavigationModel _navigationModel;
		private Vector3 _destination;
		private Quaternion _destinationRotation;
		private MapEnum _destinationMap;

		public override void CreationComplete()
		{
			_navigationModel = GetModel<NavigationModel>();
		}

		public override void Execute()
		{
			TeleportEvent teleportEvent = GetEvent<TeleportEvent>();
			if (evt.id == TeleportEvent.TELEPORT_TO_DESTINATION)
			{
				_destination = _navigationModel.teleportPosition;
				_destinationRotation = _navigationModel.teleportRotation;
				_destinationMap = _navigationModel.CurrentObjective().targetMap;
				GetService<NetworkService>().SendRequest(NetworkRouteName.PLAYER_TELEPORT, new object[] { GetModel<UserModel>().playerId }, TeleportPaidHandler);
			}
			else
			{
				MovePlayer(teleportEvent.position, teleportEvent.teleportRotation);
			}
			Dispatcher.BroadcastDown(evt);
		}

		private void TeleportPaidHandler(JSON json)
		{
			CurrencyModel currencyModel = GetModel<CurrencyModel>();
			currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.TELEPORT);
			currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.TELEPORT);
			MapModel mapModel = GetModel<MapModel>();
			if ((int)_destinationMap != mapModel.sceneId)
			{
				WorldMap map = mapModel.GetMapGraphNodeFromSceneId((int)_destinationMap).Content;
				mapModel.ForceNextLoadingLocation(_destination, _destinationRotation);
				mapModel.ForceNextLoadingMap(map);
				SceneManager.LoadScene(map.sceneName);
			}
			else
			{
				MovePlayer(_destination, _destinationRotation);
			}
			Objective guide = _navigationModel.CurrentObjective();
			if (guide.type == ObjectiveType.GUIDE || guide.type == ObjectiveType.GUIDE_TELEPORT)
			{
				Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, guide));
			}
		}

		private void MovePlayer(Vector3 position, Quaternion rotation)
		{
			Transform player = GetModel<PlayerModel>().agent.actor.gameObject.transform;
			player.position = position;
			player.rotation = rotation;
		}
	}
}
