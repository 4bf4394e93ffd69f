namespace Prisaro.Type
{
	/// <summary>
	/// A pack offered for a time on the platform's store (identifier): its item pack, how long the offer lasts
	/// (seconds) and from when (startDate, -1 none), its priority, its discount shown (pourcent, 0..1), the main
	/// quest after which it is offered (-1 none), its pictures and titles, and whether it shows the bonus panel.
	/// The server's answers name a player's pack TIMED_PACK_ROOT, with TIMED_PACK_ID and END_DATE.
	/// </summary>
	public class TimedPack
	{
		public static readonly string TIMED_PACK_ROOT = "timed_pack";
		public static readonly string TIMED_PACK_ID = "timed_pack_id";
		public static readonly string END_DATE = "end_date";

		public uint id;
		public int duration;
		public int startDate;
		public int priority;
		public uint itemPackId;
		public float pourcent;
		public string identifier;
		public int questId;
		public string[] largePicture;
		public string[] smallPicture;
		public string longTitleLocalizedFileName;
		public string longTitleLocalizedNameKey;
		public string shortTitleLocalizedFileName;
		public string shortTitleLocalizedNameKey;
		public bool showBonusPanel;
	}
}
