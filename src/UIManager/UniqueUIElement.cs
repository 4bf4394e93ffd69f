using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
	[AddComponentMenu("Scripts/UIManager/UniqueUIElement")]
	public class UniqueUIElement : MonoBehaviour
	{
		[SerializeField]
		private uint _id;

		private void Awake()
		{
			gameObject.SetActive(false);
			Button button = GetComponent<Button>();
			Text text = GetComponent<Text>();
			if (button != null)
			{
				UniqueButtonManager.instance.AddUniqueButton(_id, button);
			}
			else if (text != null)
			{
				UniqueTextManager.instance.AddUniqueText(_id, text);
			}
			else
			{
				UniqueUIPartManager.instance.AddUniqueRectTransform(_id, GetComponent<RectTransform>());
			}
		}
	}
}
