namespace Ownion.Service
{
	public enum ServiceUpdateMode
	{
		EVERY_TICK,
		FIXE_UPDATE,
		ManuallyExecute,
		NEVER,
		NONE
	}
}
