namespace Ownion.Event
{
	/// <summary>
	/// An event with no content: dispatched, it runs every controller bound to its id.
	/// </summary>
	public class MVCEvent : IEvent
	{
		private int _id;

		public MVCEvent(int eventId)
		{
			_id = eventId;
		}

		public int id
		{
			get { return _id; }
		}
	}
}
