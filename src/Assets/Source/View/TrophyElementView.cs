using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View
{
	public class TrophyElementView : MonoBehaviour
	{
		public GameObject container;
		public Text titleText;
		public Text metricText;
		public Text scoreText;
		public UnityEngine.UI.Button toolTipButton;
		public GameObject toolTipAnchor;

		public void Fill(string title, string metricName, string score)
		{
			titleText.text = title;
			metricText.text = metricName;
			scoreText.text = score;
		}
	}
}
