/*
 * Reports jump changes, either as an on/off flag or as a PlayerJumpStateEnum state with a time
 * scale. The two constructors fill separate fields. timeScale is 1 both as a field initializer and
 * as a parameter default, so events built from the bool form also report 1.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	using Prisaro.Type;

	public class JumpEvent : MVCEvent
	{
		public static readonly int SET_STATE = EventIdProvider.GetNextId (typeof(JumpEvent).Name + ".SET_STATE");
		public static readonly int SET_BUTTON = EventIdProvider.GetNextId (typeof(JumpEvent).Name + ".SET_BUTTON");

		private bool _isActive;
		public bool isActive {
			get {
				return _isActive;
			}
		}

		/// <summary>
		/// Initialized to 1 so events built without a scale still carry 1.
		/// </summary>
		private float _timeScale = 1;
		public float timeScale {
			get {
				return _timeScale;
			}
		}

		private PlayerJumpStateEnum _state;
		public PlayerJumpStateEnum state {
			get {
				return _state;
			}
		}

		public JumpEvent (int eventId, bool isActive) : base (eventId)
		{
			_isActive = isActive;
		}

		public JumpEvent (int eventId, PlayerJumpStateEnum state, float timeScale = 1.0f) : base (eventId)
		{
			_state = state;
			_timeScale = timeScale;
		}
	}
}
