using UnityEngine;

namespace Assets.Source.View.Button.SpeedButton
{
	public class ControlContainer : MonoBehaviour
	{
		public RectTransform speedUp;
		public RectTransform speedDown;
	}
}
