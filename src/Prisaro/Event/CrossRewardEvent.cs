/*
 * Holds only static event ids for cross-reward initialization and checks. It is not an MVCEvent
 * and carries no data.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class CrossRewardEvent
	{
		public static readonly int CROSS_REWARD_INITIALIZATION = EventIdProvider.GetNextId("CrossRewardEvent.CROSS_REWARD_INITIALIZATION");
		public static readonly int CHECK_CROSS_REWARD = EventIdProvider.GetNextId("CrossRewardEvent.CHECK_CROSS_REWARD");
		public static readonly int CHECK_QUEST_CROSS_REWARD = EventIdProvider.GetNextId("TimedPackEvent.CHECK_QUEST_CROSS_REWARD");
	}
}
