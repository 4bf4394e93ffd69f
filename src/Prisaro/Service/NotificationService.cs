using Ownion.Service;
using Signal;

namespace Prisaro.Service
{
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
