// Stand-in for the Unity engine (not Unity's code): random numbers. The game's files name it; none of them
// draws a number yet.
namespace UnityEngine
{
	public static class Random
	{
	}
}
