// Stand-in for the Unity engine (not Unity's code): the up vector.
namespace UnityEngine
{
	public partial struct Vector3
	{
		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}
	}
}
