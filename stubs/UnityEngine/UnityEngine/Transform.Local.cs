// Stand-in for the Unity engine (not Unity's code): a transform's children enumerated in order.
using System.Collections;

namespace UnityEngine
{
	public partial class Transform : IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
