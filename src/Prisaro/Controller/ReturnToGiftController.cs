using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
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
