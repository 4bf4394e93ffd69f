using Signal;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ChangeHorseNamePopupView : StandardPopup
	{
		public InputField nameInputField;
		public Button rideButton;
		public Button customizeButton;

		private readonly Signal<bool> _rideSignal = new Signal<bool>();
		private readonly Signal<bool> _customizeSignal = new Signal<bool>();
		private readonly Signal<string> _nameInputChangedSignal = new Signal<string>();

		#region Signals
		public Signal<bool> rideSignal
		{
			get { return _rideSignal; }
		}

		public Signal<bool> customizeSignal
		{
			get { return _customizeSignal; }
		}

		public Signal<string> nameInputChangedSignal
		{
			get { return _nameInputChangedSignal; }
		}
		#endregion

		public override void Start()
		{
			base.Start();

			rideButton.onClick.AddListener(RideClickHandler);
			customizeButton.onClick.AddListener(CustomizeClickHandler);
			nameInputField.onValueChanged.AddListener(NameInputChangedHandler);
		}

		public override void Hide()
		{
			base.Hide();

			_rideSignal.Dispose();
			_customizeSignal.Dispose();
			_nameInputChangedSignal.Dispose();
		}

		private void RideClickHandler()
		{
			_rideSignal.Execute(true);
		}

		private void CustomizeClickHandler()
		{
			_customizeSignal.Execute(true);
		}

		private void NameInputChangedHandler(string text)
		{
			_nameInputChangedSignal.Execute(text);
		}
	}
}
