using UnityEngine.UI;

namespace UIManager
{
	public class UICircle : Graphic
	{
		public void SetUpCircle(float fillRatio, float thickness)
		{
		}
	}
}
