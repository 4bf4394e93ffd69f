/*
 * Checks whether the current main quest is tied to a timed pack. If the model holds a pack for the
 * quest before the active one, it asks the server for the player's timed pack. When the reply
 * carries one, it records the pack's id and end date and dispatches a check event marked as coming
 * from a quest end. The quest model is the duplicate keyed by the map's scene id read at creation
 * time.
 */
using Ownion.Controller;
using Prisaro.Service;
using Prisaro.Model;
using Prisaro.Event;
using Json.Parser;
using Signal.Core;
using System;
using UnityEngine.UI;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class CheckQuestTimedPackController : AbstractController
	{
		private TimedPackModel _timedPackModel;

		private MapModel _mapModel;

		private QuestModel _questModel;

		private UserModel _userModel;

		private NetworkService _networkService;

		private int _questId = -1;

		public CheckQuestTimedPackController()
		{

		}

		public override void CreationComplete()
		{
			_mapModel = GetModel<MapModel>();
			_questModel = GetDuplicate<QuestModel>(_mapModel.sceneId);

			_timedPackModel = GetModel<TimedPackModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			//check if quest ID involve a TimedPack
			TimedPack timedPack = _timedPackModel.GetTimedPackByQuest ((int)_questModel.mainQuestActive.mainQuestId - 1);
			// The lookup uses the active id minus one: an active quest 5 checks for a pack bound
			// to quest 4. No pack means no request.
			if(timedPack == null) return;

			_questId = (int)_questModel.mainQuestActive.mainQuestId;

			_networkService.SendRequest(Type.NetworkRouteName.SHOPITEM_GETTIMEDPACK, new object[] { _userModel.playerId }, GetItemPackSuccessHandler, null, string.Empty);


		}

		public void GetItemPackSuccessHandler(JSON json)
		{
			// Both the root object and its id field must be present; a reply without them leaves
			// the model untouched and dispatches nothing.
			if(json.fields.ContainsKey(TimedPack.TIMED_PACK_ROOT)){

				JSON packRoot = json.ToJSON(TimedPack.TIMED_PACK_ROOT);
				if(packRoot != null && packRoot.fields.ContainsKey(TimedPack.TIMED_PACK_ID)){

					uint packId = packRoot.ToUInt32(TimedPack.TIMED_PACK_ID);
					// The end date is read as an int from the same root object as the id.
					int endDate = packRoot.ToInt(TimedPack.END_DATE);

					_timedPackModel.AddPlayerTimedPack(packId, endDate);

					Dispatcher.Dispatch(new TimedPackEvent(TimedPackEvent.CHECK_TIMED_PACK, TimedPackModel.TimedPackOrigin.QUEST_END));
				}
			}


		}

		public override void Reset()
		{

		}
	}
}
