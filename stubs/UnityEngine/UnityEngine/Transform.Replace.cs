// Stand-in for the Unity engine (not Unity's code): a transform taking another's place in the hierarchy, with its
// position, rotation and scale.
namespace UnityEngine
{
	public partial class Transform
	{
		internal void TakePlaceOf(Transform old)
		{
			SetParent(old.parent);
			old.SetParent(null);
			foreach (Transform child in old.children.ToArray())
			{
				child.SetParent(this);
			}
			position = old.position;
			rotation = old.rotation;
			localScale = old.localScale;
		}
	}
}
