// Stand-in for the Unity engine (not Unity's code): a UI image; it keeps its colour, draws nothing.

namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;

		private float _fillAmount = 1f;

		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp(value, 0f, 1f); }
		}
	}
}
