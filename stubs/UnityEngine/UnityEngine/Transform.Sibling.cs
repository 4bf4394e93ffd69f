// Stand-in for the Unity engine (not Unity's code): a transform's order among its parent's children.
namespace UnityEngine
{
	public partial class Transform
	{
		public void SetAsFirstSibling()
		{
			if (_parent != null)
			{
				_parent.children.Remove(this);
				_parent.children.Insert(0, this);
			}
		}

		public void SetAsLastSibling()
		{
			if (_parent != null)
			{
				_parent.children.Remove(this);
				_parent.children.Add(this);
			}
		}
	}
}
