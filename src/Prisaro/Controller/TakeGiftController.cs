using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class TakeGiftController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;
		private NetworkService _networkService;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			uint giftId = GetEvent<GiftBoxEvent>().giftId;
			_networkService.SendRequest(NetworkRouteName.GIFT_TAKE, new object[] { _userModel.playerId, giftId }, _parameters, GiftTakenHandler);
		}

		private void GiftTakenHandler(JSON json)
		{
			Gift gift = GetGiftItemsController.ParseGift(json.ToJSON(GetGiftItemsController.GIFT));
			_inventoryModel.AddPlayerItem(gift.itemId, SourceType.GIFT);
			GiftResponse response = new GiftResponse();
			response.giftId = (int)gift.id;
			response.otherUserId = gift.senderId;
			_giftBoxModel.takeGiftSucceeded.Execute(response);
		}
	}
}
