using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The gift box: sendGiftSucceeded tells each gift sent, takeGiftSucceeded each gift taken.
	/// </summary>
	public class GiftBoxModel : IModel
	{
		private Signal<GiftResponse> _sendGiftSucceeded = new Signal<GiftResponse>();
		private Signal<GiftResponse> _takeGiftSucceeded = new Signal<GiftResponse>();

		public Signal<GiftResponse> sendGiftSucceeded
		{
			get { return _sendGiftSucceeded; }
		}

		public Signal<GiftResponse> takeGiftSucceeded
		{
			get { return _takeGiftSucceeded; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_sendGiftSucceeded.Dispose();
			_takeGiftSucceeded.Dispose();
		}
	}
}
