using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
	public class CompetitionObstacleUICellView : MonoBehaviour
	{
		[SerializeField]
		private Text _number;
		[SerializeField]
		private GameObject _succeeded;
		[SerializeField]
		private GameObject _failed;

		public void SetNumber(int number)
		{
			_number.text = number.ToString();
		}

		public void SetSuccess(bool succeed)
		{
			_succeeded.SetActive(succeed);
			_failed.SetActive(!succeed);
		}
	}
}
