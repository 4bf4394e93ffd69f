// Stand-in for the Unity engine (not Unity's code): a component told when a pointer is released over it.
namespace UnityEngine.EventSystems
{
	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
