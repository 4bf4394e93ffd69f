// Stand-in for the Unity engine (not Unity's code): a listener taken off an event with a value.
namespace UnityEngine.Events
{
	public partial class UnityEvent<T0>
	{
		public void RemoveListener(UnityAction<T0> call)
		{
			_listeners.Remove(call);
		}
	}
}
