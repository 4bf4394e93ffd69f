using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// The player leaves the shop of gifts without choosing: the gift is given up (giftFromItemsClosed, false).
	/// </summary>
	public class CancelSendGiftFromStoreController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
		}

		public override void Execute()
		{
			_giftBoxModel.giftFromItemsClosed.Execute(false);
		}
	}
}
