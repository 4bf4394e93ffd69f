using Prisaro.Mediator;
using Prisaro.Model;
using Signal;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class NavigationPopup : StandardPopup
	{
		public Button fastTravelButton;
		public TeleportButtonMediator teleportButtonMediator;

		private readonly Signal<bool> _fastTravel = new Signal<bool>();

		public Signal<bool> fastTravel
		{
			get { return _fastTravel; }
		}

		public void FillPopup(NavigationModel navigationModel)
		{
			UpdateText("Cost", navigationModel.teleportSoftCurrenyCost.ToString());
			fastTravelButton.onClick.RemoveAllListeners();
			fastTravelButton.onClick.AddListener(FastTravelClickHandler);
		}

		public void PointAsDestination(bool pointAsDestination = true)
		{
			validationButton.gameObject.SetActive(pointAsDestination);
		}

		public override void Hide()
		{
			base.Hide();
			_fastTravel.Dispose();
		}

		private void FastTravelClickHandler()
		{
			_fastTravel.Execute(true);
		}
	}
}
