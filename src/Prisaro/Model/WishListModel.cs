using Ownion.Model;
using Prisaro.Helper;
using Prisaro.Interface;
using Signal;

namespace Prisaro.Model
{
	public class WishListModel : AbstractStateModel, IWishListModel
	{
		private IdentifierWrapper _wishedItemIdWrapper = new IdentifierWrapper();
		private Signal<IdentifierWrapper> _itemWished = new Signal<IdentifierWrapper>();

		public IdentifierWrapper wishedItemIdWrapper
		{
			get { return _wishedItemIdWrapper; }
			set
			{
				_wishedItemIdWrapper = value;
				_itemWished.Execute(value);
			}
		}

		public bool isVisitingScene
		{
			get { return false; }
		}

		public Signal<IdentifierWrapper> itemWished
		{
			get { return _itemWished; }
		}
	}
}
