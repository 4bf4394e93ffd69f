// Stand-in for the Unity engine (not Unity's code): the assertions, which the game imports without calling.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
