using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Source.View.GUI.Achievement
{
	public class AchievementElementView : MonoBehaviour
	{
		public GameObject container;
		public Text nameText;
		public Text descriptionText;
		public Text rewardText;
		public Text progressText;
		public Slider progressBar;
		public UnityEngine.UI.Button claimButton;
		public GameObject completed;
		public GameObject[] levels = new GameObject[0];

		public void Fill(int currentLevel, string name, string description, int reward, int progress, int goal, bool dirty)
		{
			container.SetActive(true);
			nameText.text = name;
			descriptionText.text = description;
			rewardText.text = reward.ToString();
			progressText.text = progress + "/" + goal;
			progressBar.value = (float)progress / goal;

			for (int i = 0; i < levels.Length; i++)
			{
				levels[i].SetActive(i <= currentLevel);
			}

			completed.SetActive(reward == -1);
			claimButton.gameObject.SetActive(reward != -1);
			claimButton.interactable = !dirty && progress >= goal;
		}

		public void Hide()
		{
			container.SetActive(false);
		}

		public void BindClaimButton(UnityAction claim)
		{
			claimButton.onClick.RemoveAllListeners();
			claimButton.onClick.AddListener(claim);
		}
	}
}
