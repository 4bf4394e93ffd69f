// Stand-in for the Unity engine (not Unity's code): the root of a piece of interface; enabled or not, nothing is drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}
}
