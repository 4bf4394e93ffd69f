/*
 * Event for initializing the wish list and for an item being wished; the wished item id travels in
 * an IdentifierWrapper, which stays null with the id-only constructor.
 */
using Ownion.Event;

using Prisaro.Helper;

namespace Prisaro.Event
{
	public class WishListEvent : MVCEvent {

		public static readonly int INITIALIZE_WISHLIST			= EventIdProvider.GetNextId("WishListEvent.INITIALIZE_WISHLIST");
		public static readonly int ITEM_WISHED					= EventIdProvider.GetNextId("WishListEvent.ITEM_WISHED");

		public IdentifierWrapper wishedItemIdWrapper;

		public WishListEvent(int eventId) : base(eventId){

		}

		public WishListEvent(int eventId, IdentifierWrapper wishedItemIdWrapper) : base(eventId) {
			this.wishedItemIdWrapper = wishedItemIdWrapper;
		}
	}
}
