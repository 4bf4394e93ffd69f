using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Model
{
	public class GiftBoxModel : IModel
	{
		private PlayerData _giftReceiver;
		private Item _itemToOffer;
		private int _slotToOffer = -1;
		private bool _isInDuplicatedItemFlow;

		private Signal<bool> _sendGiftStarted = new Signal<bool>();
		private Signal<bool> _confirmSendGiftWanted = new Signal<bool>();
		private Signal<SendGiftErrorEnum> _sendGiftRequestEnded = new Signal<SendGiftErrorEnum>();
		private Signal<bool> _giftFromItemsClosed = new Signal<bool>();
		private Signal<bool> _sendGiftStopped = new Signal<bool>();
		private Signal<bool> _sendGiftEnded = new Signal<bool>();
		private Signal<bool> _sendGiftReleased = new Signal<bool>();
		private Signal<GiftResponse> _sendGiftSucceeded = new Signal<GiftResponse>();
		private Signal<GiftResponse> _takeGiftSucceeded = new Signal<GiftResponse>();

		#region Properties
		public PlayerData giftReceiver
		{
			get { return _giftReceiver; }
			set { _giftReceiver = value; }
		}

		public Item itemToOffer
		{
			get { return _itemToOffer; }
			set { _itemToOffer = value; }
		}

		public int slotToOffer
		{
			get { return _slotToOffer; }
			set { _slotToOffer = value; }
		}

		public bool isInDuplicatedItemFlow
		{
			get { return _isInDuplicatedItemFlow; }
			set { _isInDuplicatedItemFlow = value; }
		}

		public Signal<bool> sendGiftStarted
		{
			get { return _sendGiftStarted; }
		}

		public Signal<bool> confirmSendGiftWanted
		{
			get { return _confirmSendGiftWanted; }
		}

		public Signal<SendGiftErrorEnum> sendGiftRequestEnded
		{
			get { return _sendGiftRequestEnded; }
		}

		public Signal<bool> giftFromItemsClosed
		{
			get { return _giftFromItemsClosed; }
		}

		public Signal<bool> sendGiftStopped
		{
			get { return _sendGiftStopped; }
		}

		public Signal<bool> sendGiftEnded
		{
			get { return _sendGiftEnded; }
		}

		public Signal<bool> sendGiftReleased
		{
			get { return _sendGiftReleased; }
		}

		public Signal<GiftResponse> sendGiftSucceeded
		{
			get { return _sendGiftSucceeded; }
		}

		public Signal<GiftResponse> takeGiftSucceeded
		{
			get { return _takeGiftSucceeded; }
		}
		#endregion

		public void ClearSendGift()
		{
			_giftReceiver = null;
			_itemToOffer = null;
			_slotToOffer = -1;
			_isInDuplicatedItemFlow = false;
		}

		public void Reset()
		{
			ClearSendGift();
		}

		public void Destroy()
		{
			_sendGiftStarted.Dispose();
			_confirmSendGiftWanted.Dispose();
			_sendGiftRequestEnded.Dispose();
			_giftFromItemsClosed.Dispose();
			_sendGiftStopped.Dispose();
			_sendGiftEnded.Dispose();
			_sendGiftReleased.Dispose();
			_sendGiftSucceeded.Dispose();
			_takeGiftSucceeded.Dispose();
		}
	}
}
