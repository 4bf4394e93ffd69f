// Stand-in for the Unity engine (not Unity's code): the base of UI components.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}
