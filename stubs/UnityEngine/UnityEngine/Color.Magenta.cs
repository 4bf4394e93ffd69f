// Stand-in for the Unity engine (not Unity's code): the magenta colour.
namespace UnityEngine
{
	public partial struct Color
	{
		public static Color magenta
		{
			get { return new Color(1f, 0f, 1f, 1f); }
		}
	}
}
