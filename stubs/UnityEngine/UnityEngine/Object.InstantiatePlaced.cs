// Stand-in for the Unity engine (not Unity's code): a copy of an object put at a place and rotation.
namespace UnityEngine
{
	public partial class Object
	{
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			go.transform.position = position;
			go.transform.rotation = rotation;
			return copy;
		}
	}
}
