// Stand-in for the Unity engine (not Unity's code): what a pointer (touch, click) event tells.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
	}
}
