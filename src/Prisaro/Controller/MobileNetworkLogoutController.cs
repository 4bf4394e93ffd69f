/*
 * Logs out of the mobile network by clearing the server timestamp and setting the player id to -1.
 * It then reloads the first scene in the build so that start-up runs again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class MobileNetworkLougoutController : AbstractController
	{
		private UserModel _userModel;

		public MobileNetworkLougoutController()
		{
		
		}

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{

			#region Reset Models Datas
			Timestamp.serverTimestamp = 0;
			_userModel.playerId = -1;
			// Change Scene to initialize dispatch on AwakeSate
			SceneManager.LoadScene (0);
			#endregion 		
		}

		public override void Reset()
		{
		
		}
	}
}
