// Stand-in for the Unity engine (not Unity's code): the engine draws nothing here.
namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
	}
}
