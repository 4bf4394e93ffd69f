// Stand-in for the Unity engine (not Unity's code): a transform's scale in the world, its own scale times its
// parents'.
namespace UnityEngine
{
	public partial class Transform
	{
		public Vector3 lossyScale
		{
			get
			{
				Vector3 scale = localScale;
				for (Transform node = parent; node != null; node = node.parent)
				{
					scale = new Vector3(scale.x * node.localScale.x, scale.y * node.localScale.y, scale.z * node.localScale.z);
				}
				return scale;
			}
		}
	}
}
