using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View
{
	public class ToolTipView : MonoBehaviour
	{
		public Text descriptionText;

		private GameObject _anchorGo;

		public GameObject anchorGo
		{
			get { return _anchorGo; }
		}

		public void Show(GameObject anchor, string description)
		{
			_anchorGo = anchor;
			descriptionText.text = description;
			transform.position = anchor.transform.position;
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			_anchorGo = null;
			gameObject.SetActive(false);
		}
	}
}
