using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View
{
	public class CrossRewardElementView : MonoBehaviour
	{
		public GameObject container;
		public Text horseNameText;
		public Text activationCodeText;
		public Text timeLeftText;
		public UnityEngine.UI.Button toolTipButton;
		public GameObject toolTipAnchor;

		public void Fill(string horseName, string activationCode, string timeLeft)
		{
			horseNameText.text = horseName;
			activationCodeText.text = activationCode;
			Fill(timeLeft);
		}

		public void Fill(string timeLeft)
		{
			timeLeftText.text = timeLeft;
		}
	}
}
