namespace Prisaro.Type.Enum
{
	public static class ActivityVisibilityOffsetEnum
	{
		public static readonly int CHALLENGE = 10000;
		public static readonly int PERSONNALITY_STAMP = 20000;
		public static readonly int PANORAMA_POINT = 30000;
		public static readonly int HIDDEN = 40000;
		public static readonly int EXIT = 50000;
		public static readonly int CUSTOM_PLACE = 60000;
		public static readonly int PADDOCK = 70000;
	}
}
