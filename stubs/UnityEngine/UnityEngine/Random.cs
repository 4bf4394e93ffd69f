// Stand-in for the Unity engine (not Unity's code): the engine's random numbers (the game names the type).
namespace UnityEngine
{
	public static class Random
	{
	}
}
