// Stand-in for the Unity engine (not Unity's code): a transform's children, by their order under it.
namespace UnityEngine
{
	public partial class Transform
	{
		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
