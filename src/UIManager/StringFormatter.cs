using System.Globalization;

namespace UIManager
{
	/// <summary>
	/// Plain texts of prices and durations for the interface.
	/// </summary>
	public static class StringFormatter
	{
		private const int MINUTE = 60;
		private const int HOUR = 3600;
		private const int DAY = 86400;

		/// <summary>An amount with its thousands grouped: 12500 gives "12,500".</summary>
		public static string FormatPrice(int price)
		{
			return price.ToString("N0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A duration in seconds as a clock: "MM:SS", or "HH:MM:SS" when it has hours or forceHours; with
		/// showDays, the whole days come first ("2d 03:04:05"), else the hours count them.
		/// </summary>
		public static string GetFormatedTime(int seconds, bool forceHours, bool showDays)
		{
			int days = showDays ? seconds / DAY : 0;
			int rest = seconds - days * DAY;
			int hours = rest / HOUR;
			int minutes = (rest % HOUR) / MINUTE;
			int secs = rest % MINUTE;

			string clock = string.Format("{0:00}:{1:00}", minutes, secs);
			if (hours > 0 || forceHours || days > 0)
			{
				clock = string.Format("{0:00}:{1}", hours, clock);
			}
			if (days > 0)
			{
				clock = string.Format("{0}d {1}", days, clock);
			}
			return clock;
		}

		/// <summary>
		/// A duration in seconds by its two largest units: "2d 5h", "5h 12m", "12m 30s", or "30s" under a minute
		/// (the seconds show under an hour only).
		/// </summary>
		public static string GetShortFormatedTime(int seconds)
		{
			if (seconds >= DAY)
			{
				return string.Format("{0}d {1}h", seconds / DAY, (seconds % DAY) / HOUR);
			}
			if (seconds >= HOUR)
			{
				return string.Format("{0}h {1}m", seconds / HOUR, (seconds % HOUR) / MINUTE);
			}
			if (seconds >= MINUTE)
			{
				return string.Format("{0}m {1}s", seconds / MINUTE, seconds % MINUTE);
			}
			return string.Format("{0}s", seconds);
		}
	}
}
