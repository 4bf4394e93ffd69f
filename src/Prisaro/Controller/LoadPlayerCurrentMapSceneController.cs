using Assets.Source.Type.Enum;
using Ownion.Controller;
using Prisaro.Model;
using UnityEngine.SceneManagement;

namespace Prisaro.Controller
{
	public class LoadPlayerCurrentMapSceneController : AbstractController
	{
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			SceneManager.LoadScene(MapModel.MAP_NAMES[(MapEnum)_userModel.mapId]);
		}
	}
}
