using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public abstract class AbstractSendGiftController : AbstractController
	{
		public static readonly string SOURCE_INVENTORY = "inventory";
		public static readonly string SOURCE_STORE = "store";
		public static readonly string SOURCE_CYCLIC = "cyclic";

		private static readonly string RECEIVER_ID = "receiver_id";
		private static readonly string ITEM_ID = "item_id";
		private static readonly string SOURCE = "source";
		private static readonly string INDEX = "index";
		private static readonly string ERROR = "error";
		private static readonly string GIFT_ID = "gift_id";

		protected GiftBoxModel _giftBoxModel;
		protected CurrencyModel _currencyModel;
		protected UserModel _userModel;
		protected NetworkService _networkService;

		private Dictionary<string, string> _parameters = new Dictionary<string, string>();
		private PlayerData _receiver;
		private Item _item;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		protected void SendGift(PlayerData receiver, Item item, string source, int slotIndex)
		{
			_receiver = receiver;
			_item = item;
			_parameters.Clear();
			_parameters[RECEIVER_ID] = receiver.playerId.ToString();
			_parameters[ITEM_ID] = item.uniqueId.ToString();
			_parameters[SOURCE] = source;
			if (slotIndex >= 0)
			{
				_parameters[INDEX] = slotIndex.ToString();
			}
			_networkService.SendRequest(NetworkRouteName.GIFT_SEND, new object[] { _userModel.playerId }, _parameters, GiftSentHandler);
		}

		protected virtual void GiftSent(Item item)
		{
		}

		private void GiftSentHandler(JSON json)
		{
			SendGiftErrorEnum error = (SendGiftErrorEnum)System.Enum.Parse(typeof(SendGiftErrorEnum), json.ToString(ERROR));
			_currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.GIFT);
			_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.GIFT);
			if (error == SendGiftErrorEnum.NONE)
			{
				GiftSent(_item);
				GiftResponse response = new GiftResponse();
				response.giftId = json.ToInt(GIFT_ID);
				response.otherUserId = _receiver.playerId;
				_giftBoxModel.sendGiftSucceeded.Execute(response);
			}
			_giftBoxModel.sendGiftRequestEnded.Execute(error);
		}
	}
}
