using Signal;

namespace Prisaro.View
{
	public class PowerUpsPopup : StandardPopup
	{
		private bool _isInActivity;
		private readonly Signal<bool> _powerUpsValidateSignal = new Signal<bool>();

		public bool isInActivity
		{
			get { return _isInActivity; }
			set { _isInActivity = value; }
		}

		#region Signals
		public Signal<bool> powerUpsValidateSignal
		{
			get { return _powerUpsValidateSignal; }
		}
		#endregion

		public override void Hide()
		{
			base.Hide();

			_powerUpsValidateSignal.Dispose();
		}
	}
}
