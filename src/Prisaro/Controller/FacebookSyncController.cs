/*
 * Sends the Facebook id and the selected and device federated ids to the server, then compares the
 * player id in the reply with the local one. A different id means the account maps to another
 * player, so a RESET_GAME_DATA event is dispatched. A matching id signals facebookSyncEnded with
 * true. The parameter dictionary is reused, and each key is overwritten on every Execute.
 */
using UnityEngine;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Model;
using Json.Parser;
using System.Collections.Generic;

namespace Prisaro.Controller
{
	public class FacebookSyncController : AbstractController
	{
		/// <summary>
		/// These keys name the request parameters and the fields read from the player object in the
		/// reply.
		/// </summary>
		private static readonly string FACEBOOK_ID = "facebook_id";
		private static readonly string SELECTED_FEDERATED_ID = "selected_federated_id";
		private static readonly string DEVICE_FEDERATED_ID = "device_federated_id";
		private static readonly string PLAYER_ID = "id";
		private static readonly string PLAYER = "player";

		private NetworkService _networkService;

		private FacebookModel _facebookModel;

		private UserModel _userModel;

		private FacebookSyncEvent _facebookSyncEvent;

		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public FacebookSyncController () {
			
		}

		public override void CreationComplete () {
			_networkService = GetService<NetworkService> ();
			_facebookModel =  GetModel<FacebookModel> ();
			_userModel = GetModel<UserModel> ();
		}

		public override void Execute () {
			Debug.Log("Execute Facebook Sync Controller");
			_facebookSyncEvent = GetEvent<FacebookSyncEvent> ();

			_parameters[FACEBOOK_ID] = _facebookSyncEvent.facebookId;
			_parameters[SELECTED_FEDERATED_ID] = _facebookSyncEvent.selectedFederatedId;
			_parameters[DEVICE_FEDERATED_ID] = _facebookSyncEvent.deviceFederatedId;
			Debug.Log("Facebook Sync Controller get FacebookSyncRoute");
			_networkService.SendRequest (NetworkRouteName.GAME_FACEBOOK, _parameters, SyncGameSuccess, null, string.Empty);
		}

		public void SyncGameSuccess(JSON json) {
			
			// Logs only whether the serialized reply is empty, not its content.
			Debug.Log("FACEBOOK JSON " + string.IsNullOrEmpty(json.serialized));
			
			// Expects a player object in the reply with an integer id field.
			int playerIdFromServer = json.ToJSON (PLAYER).ToInt (PLAYER_ID);
			
			Debug.Log("FACEBOOK SYNC Response player id " + playerIdFromServer);
			
			// Any mismatch triggers the reset path, including a local id of -1 as set by the
			// logout controller.
			if (_userModel.playerId != playerIdFromServer) {
				Debug.Log("Dispatch RESET GAME DATA");
				Dispatcher.Dispatch (new Ownion.Event.MVCEvent (ApplicationEvent.RESET_GAME_DATA));
			} else {
				Debug.Log("Execute Facebook Sync Ended");
				_facebookModel.facebookSyncEnded.Execute(true);
			}
		}

		public override void Reset () {
		
		}
	}
}
