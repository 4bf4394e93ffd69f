/*
 * Prepares a mobile network account sync by putting the account's user id into the request
 * parameters, and holds handlers for the server's reply. On success, a player id that differs from
 * the local one replaces it, clears the server timestamp, disposes the user model's initialized
 * member, resets the loading model and reloads the first scene. A matching id changes nothing.
 */
using UnityEngine.SceneManagement;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Json.Parser;
using System.Collections.Generic;
using Prisaro.View;

namespace Prisaro.Controller
{
	public class MobileNetworkSyncController : AbstractController
	{
		private UserModel _userModel;

		private NetworkService _networkService;

		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public MobileNetworkSyncController()
		{
		
		}

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			// Reads userId from the info stored by the connect controller, so that info must
			// already be set.
			_parameters["network_id"] = _userModel.mobileNetworkUserInfo.userId;
		}

		public override void Reset()
		{
		
		}

		private void SyncRequestSucceed(JSON result)
		{
			int playerId = result.ToInt("player_id");
			if (_userModel.playerId != playerId)
			{
				_userModel.playerId = playerId;
				Timestamp.serverTimestamp = 0;
				_userModel.initialized.Dispose();
				GetModel<LoadingModel>().Reset();
				SceneManager.LoadScene(0);
			}
		}

		private void SyncRequestFailed(string error)
		{
			UnityEngine.Debug.LogError("Sync Request Failed");
		}
	}
}
