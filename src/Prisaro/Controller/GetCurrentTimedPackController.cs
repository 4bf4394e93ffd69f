/*
 * Asks the server for the player's current timed pack and, if the reply contains one, records its
 * id and end date in TimedPackModel. Execute sends the request keyed by player id.
 * GetItemPackSuccessHandler then parses the reply and changes nothing when the root object or its
 * id field is missing.
 */
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Type;
using Ownion.Log;
using Prisaro.Type;
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Model;

namespace Prisaro.Controller
{
	public class GetCurrentTimedPackController : AbstractController
	{
		private TimedPackModel _timedPackModel;
		private MapModel _mapModel;
		private QuestModel _questModel;
		private UserModel _userModel;
		private NetworkService _networkService;

		public GetCurrentTimedPackController()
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
			_networkService.SendRequest(NetworkRouteName.SHOPITEM_GETTIMEDPACK,
				new object[] { _userModel.playerId },
				GetItemPackSuccessHandler);
		}

		public void GetItemPackSuccessHandler(JSON json)
		{
			if (json.fields.ContainsKey(TimedPack.TIMED_PACK_ROOT))
			{
				JSON timedPackJson = json.ToJSON(TimedPack.TIMED_PACK_ROOT);
				// A root object without the id field counts as no active pack, and nothing is
				// added.
				if (timedPackJson != null && timedPackJson.fields.ContainsKey(TimedPack.TIMED_PACK_ID))
				{
					uint id = timedPackJson.ToUInt32(TimedPack.TIMED_PACK_ID);

					// The end date is passed to the model together with the id;
					// CheckTimedPackController later compares it to the current time.
					int endDate = timedPackJson.ToInt(TimedPack.END_DATE);

					_timedPackModel.AddPlayerTimedPack(id, endDate);
				}	
			}
		}

		public override void Reset()
		{
		}
	}
}
