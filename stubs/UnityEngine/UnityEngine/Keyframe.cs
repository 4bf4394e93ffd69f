// Stand-in for the Unity engine (not Unity's code): a key of an animation curve, which nothing here plays.
namespace UnityEngine
{
	public struct Keyframe
	{
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
		}
	}
}
