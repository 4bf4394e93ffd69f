using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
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
