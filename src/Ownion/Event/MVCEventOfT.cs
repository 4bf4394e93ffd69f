namespace Ownion.Event
{
	public class MVCEvent<T> : MVCEvent
	{
		private T _content;

		public MVCEvent(int eventId, T content) : base(eventId)
		{
			_content = content;
		}

		public T content
		{
			get { return _content; }
		}
	}
}
