using UnityEngine.UI;

namespace Prisaro.View
{
	public class InventoryItemUI : ItemUIBase
	{
		public Button equipButton;
		public ItemStateUI itemStateUI;
		public Text counterText;
	}
}
