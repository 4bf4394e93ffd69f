using Signal;

namespace Prisaro.View
{
	/// <summary>
	/// The popup of the power-ups the player takes along: isInActivity when it opens at an activity's start;
	/// powerUpsValidateSignal tells that the power-ups chosen are confirmed. Hidden, it forgets the listeners of
	/// its signal so that the next user binds its own.
	/// </summary>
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
