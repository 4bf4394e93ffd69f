using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View.Tutorial
{
	public class TutorialArrowView : MonoBehaviour
	{
		public Text mainTitle;
		public Text mainTitleMirror;
		public Text subTitle;
		public Text subTitleMirror;
	}
}
