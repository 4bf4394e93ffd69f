// Stand-in for the Unity engine (not Unity's code): the pointer events an event trigger answers.
namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerDown,
		PointerUp,
		PointerClick
	}
}
