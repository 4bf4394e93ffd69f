using UnityEngine;

namespace UIManager.UIManager.Popup
{
	public class PopupGenericBackground : MonoBehaviour
	{
	}
}
