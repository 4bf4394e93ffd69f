// Stand-in for the Unity engine (not Unity's code): a transform put under a parent, keeping its world place or not.
namespace UnityEngine
{
	public partial class Transform
	{
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (worldPositionStays)
			{
				SetParent(newParent);
			}
			else
			{
				Reparent(newParent);
			}
		}
	}
}
