namespace Ownion.Model
{
	public enum ModelState
	{
		NOT_INITIALIZED,
		NOT_READY,
		CREATED,
		INITIALIZED,
		AVAILABLE,
		READY,
		DONE,
		DESTROYED,
		Initialized = INITIALIZED,
		OK = AVAILABLE
	}
}
