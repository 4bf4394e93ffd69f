/*
 * Copies the server's user info JSON into the user model on first run and reconciles the Facebook
 * session with the stored Facebook id. It then dispatches the wishlist initialization before
 * marking the model initialized and available. When the model is already available, only
 * isInitialized is set and the JSON is not read.
 */
using Json.Parser;

using Ownion;
using Ownion.Helper;
using Ownion.Event;
using Ownion.Model;
using Ownion.Output;

using Prisaro.Event;
using Prisaro.Type;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Helper;



namespace Prisaro.Controller {
	public class InitializeUserController : Ownion.Controller.AbstractController {

		private NetworkService _networkService;
		private UserModel _userModel;
		
		public InitializeUserController() {
		}
		
		public override void CreationComplete () {
			_networkService = GetService<NetworkService>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute () {

			if (_userModel.state == ModelState.AVAILABLE) {
				_userModel.isInitialized = true;
				return;
			}

			JSON json = GetEvent<UserInfoEvent>().json;
			
			_userModel.playerId = json.ToInt("id");
			_userModel.activeHorseId = json.ToInt("active_horse_id");
			_userModel.storyQuestId = json.ToInt("story_quest_id");
			_userModel.storyQuestState = json.ToInt("story_quest_state");
			_userModel.storyQuestObjectives = json.ToInt("story_quest_objectives");
			_userModel.contextualQuests = json.ToInt("contextual_quests");
			_userModel.puzzleTreasureCollected = json.ToInt("puzzle_treasure_collected");
			_userModel.videoRewardedShown = json.ToInt("video_rewarded_shown");
			_userModel.enableNotification = json.ToBoolean("enable_notification");
			_userModel.facebookId = json.ToString("facebookId");
			
			// A connected Facebook session is logged out when the account has no stored Facebook
			// id, or when the session's user id differs from it.
			if (MSDK.SocialConnection_IsConnected(MSDK.msdk_NetworkId.Facebook) == MSDK.MSDK_TRUE) {
				if (System.String.IsNullOrEmpty(_userModel.facebookId) ||
				    _userModel.facebookId != MSDK.SocialConnection_GetInfo(MSDK.msdk_NetworkId.Facebook).userId) {
					MSDK.SocialConnection_Logout(MSDK.msdk_NetworkId.Facebook);
				}
			}
			
			// The map id is only overwritten when the key exists with a non-null value; otherwise
			// the model keeps its current map.
			if (json.fields.ContainsKey("map") && json.fields["map"] != null) {
				_userModel.mapId = json.ToInt("map");
			}
			
			// Automated migration from tempDeviceFederatedID
			if (!string.IsNullOrEmpty(_userModel.tempDeviceFederatedId)) {
				_userModel.federatedId = _userModel.tempDeviceFederatedId;
			}
			
			// On a first connection the server's name and gender are not applied, and the model
			// keeps its own values.
			if (!_userModel.firstConnection) {
				_userModel.playerName = json.ToString("name");
				_userModel.genderId = json.ToInt("gender");
			}
			
			if (json.ToBoolean("reset_position")) {
				MSDKGamePreferences.DeleteKey(MSDKGamePreferences.SAVE_SCENE_ID);
			}
			
			MSDKGamePreferences.setPlayerId(_userModel.playerId);
			
            // A missing item_wished_id yields a default-constructed wrapper instead of one holding
            // an id.
            IdentifierWrapper wishedItemId = (json["item_wished_id"] != null) ? new IdentifierWrapper(json.ToUInt32("item_wished_id")) : new IdentifierWrapper();
            this.Dispatcher.Dispatch(new WishListEvent(WishListEvent.INITIALIZE_WISHLIST, wishedItemId));
			_userModel.isInitialized = true;
			_userModel.state = ModelState.AVAILABLE;
		}

		public override void Reset () {
		}
	}
}
