namespace Ownion.Service
{
	/// <summary>
	/// When the context calls a service's Update: every frame, every fixed step, or never.
	/// </summary>
	public enum ServiceUpdateMode
	{
		EVERY_TICK,
		FIXE_UPDATE,
		ManuallyExecute,
		NEVER,
		NONE
	}
}
