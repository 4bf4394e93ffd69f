// Stand-in for the Unity engine (not Unity's code): the black colour.
namespace UnityEngine
{
	public partial struct Color
	{
		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}
	}
}
