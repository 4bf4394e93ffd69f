using Ownion.Model;
using Prisaro.Helper;
using Signal;

namespace Prisaro.Interface
{
	public interface IWishListModel
	{
		ModelState state { get; }
		bool isVisitingScene { get; }
		IdentifierWrapper wishedItemIdWrapper { get; }
		Signal<IdentifierWrapper> itemWished { get; }
	}
}
