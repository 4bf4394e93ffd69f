// Stand-in for the Unity engine (not Unity's code): the platforms a player runs on.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		LinuxPlayer
	}
}
