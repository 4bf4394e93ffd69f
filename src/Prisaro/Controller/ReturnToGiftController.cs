using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// The player leaves the other items (the shop's or the inventory's) back to the gift popup
	/// (giftFromItemsClosed, true).
	/// </summary>
	public class ReturnToGiftController : AbstractController
	{
		private GiftBoxModel _giftBoxModel;

		public override void CreationComplete()
		{
			_giftBoxModel = GetModel<GiftBoxModel>();
		}

		public override void Execute()
		{
			_giftBoxModel.giftFromItemsClosed.Execute(true);
		}
	}
}
