// Stand-in for the Unity engine (not Unity's code): the engine draws nothing here.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
