namespace Prisaro.Type.Enum
{
	public static class ActivityVisibilityOffsetEnum
	{
		public static readonly int CHALLENGE = 10000;
		public static readonly int PANORAMA_POINT = 30000;
	}
}
