// Stand-in for the Unity engine (not Unity's code): how much of an image is filled, kept as set between 0 and 1.
namespace UnityEngine.UI
{
	public partial class Image
	{
		private float _fillAmount = 1f;

		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp(value, 0f, 1f); }
		}
	}
}
