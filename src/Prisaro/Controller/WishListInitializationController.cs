using Ownion.Controller;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class WishListInitializationController : AbstractController
	{
		private WishListModel _wishListModel;

		public override void CreationComplete()
		{
			_wishListModel = GetModel<WishListModel>();
		}

		public override void Execute()
		{
			_wishListModel.wishedItemIdWrapper = GetEvent<WishListEvent>().wishedItemIdWrapper;
			_wishListModel.state = ModelState.AVAILABLE;
		}
	}
}
