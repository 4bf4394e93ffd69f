/*
 * Supplies the single event id used to request a daily reward check, taken from EventIdProvider
 * when the class is initialized.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	/// <summary>
	/// Daily reward event.
	/// </summary>
	public class DailyRewardEvent
	{
		public static readonly int CHECK_DAILY_REWARD = EventIdProvider.GetNextId (typeof(Prisaro.Event.DailyRewardEvent).Name + ".CHECK_DAILY_REWARD");
	}
}
