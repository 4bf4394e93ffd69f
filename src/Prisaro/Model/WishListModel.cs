using Ownion.Model;
using Prisaro.Helper;
using Signal;

namespace Prisaro.Model
{
	public class WishListModel : AbstractStateModel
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

		public Signal<IdentifierWrapper> itemWished
		{
			get { return _itemWished; }
		}
	}
}
