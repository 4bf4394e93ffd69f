namespace Avocadow.Enum
{
	/// <summary>
	/// When a module of an agent brings itself up to date: on the environment's events, each frame, at timed
	/// steps, or each frame in unscaled time.
	/// </summary>
	public enum UpdateMethod
	{
		EVENT_DRIVEN,
		FRAME,
		TIMED,
		UNSCALED
	}
}
