// Stand-in for the Unity engine (not Unity's code): how an image is sampled.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear
	}
}
