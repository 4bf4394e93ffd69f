// Stand-in for the Unity engine (not Unity's code).
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		AutoRotation
	}
}
