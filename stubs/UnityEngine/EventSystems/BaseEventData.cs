// Stand-in for the Unity engine (not Unity's code): what an event of the event system tells.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}
}
