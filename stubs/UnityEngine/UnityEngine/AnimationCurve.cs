// Stand-in for the Unity engine (not Unity's code): an animation curve; its keys are not kept, so it evaluates as
// a curve without keys does, to 0.
namespace UnityEngine
{
	public class AnimationCurve
	{
		public float Evaluate(float time)
		{
			return 0f;
		}
	}
}
