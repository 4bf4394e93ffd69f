using Ownion.Mediator;
using Prisaro.Event;

namespace Prisaro.Mediator
{
	public class TeleportButtonMediator : AbstractMediator
	{
		public void Activate()
		{
			Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.TELEPORT_TO_DESTINATION));
		}
	}
}
