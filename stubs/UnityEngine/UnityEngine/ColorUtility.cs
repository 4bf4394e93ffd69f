// Stand-in for the Unity engine (not Unity's code): a colour written as hexadecimal RRGGBB.
namespace UnityEngine
{
	public static class ColorUtility
	{
		public static string ToHtmlStringRGB(Color color)
		{
			return string.Format("{0:X2}{1:X2}{2:X2}", Channel(color.r), Channel(color.g), Channel(color.b));
		}

		private static int Channel(float value)
		{
			return Mathf.RoundToInt(Mathf.Clamp(value, 0f, 1f) * 255f);
		}
	}
}
