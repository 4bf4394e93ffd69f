using Prisaro.Helper;
using Signal;

namespace Prisaro.Model
{
	public partial class VisitingPaddockModel
	{
		private IdentifierWrapper _wishedItemIdWrapper = new IdentifierWrapper();
		private Signal<IdentifierWrapper> _itemWished = new Signal<IdentifierWrapper>();

		public IdentifierWrapper wishedItemIdWrapper
		{
			get { return _wishedItemIdWrapper; }
		}

		public Signal<IdentifierWrapper> itemWished
		{
			get { return _itemWished; }
		}
	}
}
