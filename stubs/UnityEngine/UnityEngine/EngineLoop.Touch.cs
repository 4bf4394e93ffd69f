// Stand-in for the Unity engine (not Unity's code, and no Unity API): a finger lifted from the screen at a point
// in pixels during the next frame, as a host tells it.
namespace UnityEngine
{
	public static partial class EngineLoop
	{
		public static void Touch(Vector2 position)
		{
			Input.EndTouch(position);
		}
	}
}
