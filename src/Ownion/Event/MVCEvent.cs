namespace Ownion.Event
{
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
