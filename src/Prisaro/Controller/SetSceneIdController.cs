using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using QuestTool.Map;
using UnityEngine;

namespace Prisaro.Controller
{
	public class SetSceneIdController : AbstractController
	{
		public override void Execute()
		{
			MapModel mapModel = GetModel<MapModel>();
			mapModel.sceneId = GetEvent<MVCEvent<int>>().content;
			if (mapModel.isCompetition)
			{
				return;
			}
			WorldMap map = mapModel.CurrentMapGraphNode().Content;
			Vector3 position = map.spawnPosition;
			Quaternion rotation = map.spawnRotation;
			if (mapModel.nextLoadingMap != null && mapModel.nextLoadingMap.id == map.id)
			{
				position = mapModel.nextLoadingPosition;
				rotation = mapModel.nextLoadingRotation;
			}
			else if (MSDKGamePreferences.GetInt(MSDKGamePreferences.SAVE_SCENE_ID, -1) == map.id)
			{
				position = new Vector3(MSDKGamePreferences.GetFloat(SavePlayerLocationController.SAVE_POSITION_X, 0f), MSDKGamePreferences.GetFloat(SavePlayerLocationController.SAVE_POSITION_Y, 0f), MSDKGamePreferences.GetFloat(SavePlayerLocationController.SAVE_POSITION_Z, 0f));
				rotation = new Quaternion(MSDKGamePreferences.GetFloat(SavePlayerLocationController.SAVE_ROTATION_X, 0f), MSDKGamePreferences.GetFloat(SavePlayerLocationController.SAVE_ROTATION_Y, 0f), MSDKGamePreferences.GetFloat(SavePlayerLocationController.SAVE_ROTATION_Z, 0f), MSDKGamePreferences.GetFloat(SavePlayerLocationController.SAVE_ROTATION_W, 1f));
			}
			mapModel.ForceNextLoadingMap(null);
			Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.TELEPORT_TO_POSITION, position, rotation));
		}
	}
}
