namespace Ownion.Event
{
	/// <summary>
	/// What the dispatcher carries: an event id, given by EventIdProvider.
	/// </summary>
	public interface IEvent
	{
		int id { get; }
	}
}
