namespace Prisaro.Type
{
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
