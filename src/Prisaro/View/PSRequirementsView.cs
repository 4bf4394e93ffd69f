using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class PSRequirementsView : MonoBehaviour
	{
		public Image psIcon;
		public Text psTitle;
	}
}
