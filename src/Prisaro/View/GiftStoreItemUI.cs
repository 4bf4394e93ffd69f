namespace Prisaro.View
{
	public class GiftStoreItemUI : StoreItemUI
	{
	}
}
