using UnityEngine.UI;

namespace UIManager
{
	public class UICircle : Graphic
	{
		private float _fillRatio = 1f;
		private float _thickness = 1f;

		public float fillRatio
		{
			get { return _fillRatio; }
		}

		public float thickness
		{
			get { return _thickness; }
		}

		public void SetUpCircle(float fillRatio, float thickness)
		{
			_fillRatio = fillRatio;
			_thickness = thickness;
		}
	}
}
