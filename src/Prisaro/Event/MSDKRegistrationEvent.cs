/*
 * Holds the MSDK_REGISTRATION event id only; the class carries no payload.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class MSDKRegistrationEvent
	{
		public static readonly int MSDK_REGISTRATION = EventIdProvider.GetNextId("MSDKRegistrationEvent.MSDK_REGISTRATION");

		public MSDKRegistrationEvent()
		{

		}
	}
}
