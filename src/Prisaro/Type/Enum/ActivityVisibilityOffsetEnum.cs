namespace Prisaro.Type.Enum
{
	/// <summary>
	/// The activities made visible on a map are told by one id: the activity's own id plus the offset of its kind,
	/// one band of 10000 for each kind.
	/// </summary>
	public static class ActivityVisibilityOffsetEnum
	{
		public static readonly int CHALLENGE = 10000;
		public static readonly int PANORAMA_POINT = 30000;
	}
}
