using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class SavePlayerLocationController : AbstractController
	{
		public static readonly string SAVE_POSITION_X = "save_position_x";
		public static readonly string SAVE_POSITION_Y = "save_position_y";
		public static readonly string SAVE_POSITION_Z = "save_position_z";
		public static readonly string SAVE_ROTATION_X = "save_rotation_x";
		public static readonly string SAVE_ROTATION_Y = "save_rotation_y";
		public static readonly string SAVE_ROTATION_Z = "save_rotation_z";
		public static readonly string SAVE_ROTATION_W = "save_rotation_w";
		private static readonly string MAP = "map";

		private NetworkService _networkService;
		private UserModel _userModel;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			LocationEvent location = GetEvent<LocationEvent>();

			MSDKGamePreferences.SetInt(MSDKGamePreferences.SAVE_SCENE_ID, location.sceneId);
			MSDKGamePreferences.SetFloat(SAVE_POSITION_X, location.position.x);
			MSDKGamePreferences.SetFloat(SAVE_POSITION_Y, location.position.y);
			MSDKGamePreferences.SetFloat(SAVE_POSITION_Z, location.position.z);
			MSDKGamePreferences.SetFloat(SAVE_ROTATION_X, location.rotation.x);
			MSDKGamePreferences.SetFloat(SAVE_ROTATION_Y, location.rotation.y);
			MSDKGamePreferences.SetFloat(SAVE_ROTATION_Z, location.rotation.z);
			MSDKGamePreferences.SetFloat(SAVE_ROTATION_W, location.rotation.w);

			if (_userModel.mapId != location.sceneId)
			{
				_userModel.mapId = location.sceneId;
				_parameters[MAP] = location.sceneId.ToString();
				_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
			}
		}
	}
}
