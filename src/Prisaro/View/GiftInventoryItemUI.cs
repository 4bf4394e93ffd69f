using UnityEngine.UI;

namespace Prisaro.View
{
	public class GiftInventoryItemUI : ItemUIBase
	{
		public Button selectButton;
		public Button giftButton;
		public ItemStateUI itemStateUI;
		public Text counterText;
	}
}
