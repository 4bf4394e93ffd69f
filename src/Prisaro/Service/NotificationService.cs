using Ownion.Service;
using Signal;

namespace Prisaro.Service
{
	/// <summary>
	/// The game's local notifications: launchedByNotification tells the index of the notification that opened
	/// the game.
	/// </summary>
	public class NotificationService : AbstractService
	{
		private Signal<int> _launchedByNotification = new Signal<int>();

		public Signal<int> launchedByNotification
		{
			get { return _launchedByNotification; }
		}

		public override void Destroy()
		{
			_launchedByNotification.Dispose();
		}
	}
}
