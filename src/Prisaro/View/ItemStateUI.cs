using UnityEngine;

namespace Prisaro.View
{
	public class ItemStateUI : MonoBehaviour
	{
		public enum ItemStateUIType
		{
			NONE,
			DEFAULT,
			NEW,
			EQUIPPED
		}

		public GameObject defaultRoot;
		public GameObject newRoot;
		public GameObject equippedRoot;

		public void SetItemState(ItemStateUIType state)
		{
			defaultRoot.SetActive(state == ItemStateUIType.DEFAULT);
			newRoot.SetActive(state == ItemStateUIType.NEW);
			equippedRoot.SetActive(state == ItemStateUIType.EQUIPPED);
		}
	}
}
