// Stand-in for the Unity engine (not Unity's code): the red and green colours.
namespace UnityEngine
{
	public partial struct Color
	{
		public static Color red
		{
			get { return new Color(1f, 0f, 0f, 1f); }
		}

		public static Color green
		{
			get { return new Color(0f, 1f, 0f, 1f); }
		}
	}
}
