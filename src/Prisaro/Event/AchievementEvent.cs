/*
 * Holds the integer event ids for initializing and claiming achievements. Each id is obtained from
 * EventIdProvider under a key made of the type name and a label.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	/// <summary>
	/// Achievement event.
	/// </summary>
	class AchievementEvent
	{
		public static readonly int INITIALIZE = EventIdProvider.GetNextId (typeof(AchievementEvent).Name + ".INITIALIZE");
		public static readonly int CLAIM = EventIdProvider.GetNextId (typeof(AchievementEvent).Name + ".CLAIM");
	}
}
