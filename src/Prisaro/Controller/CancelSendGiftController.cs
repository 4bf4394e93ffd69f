using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Ends the gift's course (given up, or once sent): the gift is forgotten, its popups close and the player
	/// moves again (sendGiftStopped), then what the gift was started from takes over again (sendGiftEnded,
	/// sendGiftReleased).
	/// </summary>
	public class CancelSendGiftController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
		}

		public override void Execute()
		{
			_giftBoxModel.ClearSendGift();
			_giftBoxModel.sendGiftStopped.Execute(true);
			_giftBoxModel.sendGiftEnded.Execute(true);
			_giftBoxModel.sendGiftReleased.Execute(true);
		}
	}
}
