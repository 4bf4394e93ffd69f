using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View.Popup
{
	public class ObjectiveReminderView : MonoBehaviour
	{
		public Text objectiveText;
		public GameObject completedMark;

		public void UpdateContent(string objective, bool completed)
		{
			objectiveText.text = objective;
			completedMark.SetActive(completed);
		}
	}
}
