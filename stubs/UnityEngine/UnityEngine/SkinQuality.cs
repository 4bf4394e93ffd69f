// Stand-in for the Unity engine (not Unity's code): how many bones bend a vertex.
namespace UnityEngine
{
	public enum SkinQuality
	{
		Bone2
	}
}
