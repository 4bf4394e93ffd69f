using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class GetGiftItemsController : AbstractController
	{
		public static readonly string GIFT = "gift";
		private static readonly string ID = "id";
		private static readonly string SENDER_ID = "sender_id";
		private static readonly string ITEM_ID = "item_id";

		private UserModel _userModel;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_networkService.SendRequest(NetworkRouteName.GIFT_INDEX, new object[] { _userModel.playerId });
		}

		public static Gift ParseGift(JSON json)
		{
			Gift gift = new Gift();
			gift.id = json.ToUInt32(ID);
			gift.senderId = json.ToInt(SENDER_ID);
			gift.itemId = json.ToUInt32(ITEM_ID);
			return gift;
		}
	}
}
