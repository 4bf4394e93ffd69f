// Stand-in for the Unity engine (not Unity's code): waits a number of game seconds.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		private readonly float _until;

		public WaitForSeconds(float seconds)
		{
			_until = Time.time + seconds;
		}

		internal override bool ready
		{
			get { return Time.time >= _until; }
		}
	}
}
