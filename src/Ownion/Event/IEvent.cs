namespace Ownion.Event
{
	public interface IEvent
	{
		int id { get; }
	}
}
