// Stand-in for the Unity engine (not Unity's code): turning a transform by Euler angles around its own axes.
namespace UnityEngine
{
	public partial class Transform
	{
		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}
}
