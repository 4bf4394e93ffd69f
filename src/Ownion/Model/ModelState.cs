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
		OK,
		DONE,
		DESTROYED,
		/// <summary>The same state as INITIALIZED, under the name some callers use.</summary>
		Initialized = INITIALIZED
	}
}
