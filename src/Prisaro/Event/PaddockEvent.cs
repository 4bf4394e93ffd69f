/*
 * Announces that a paddock has loaded and carries its list of Horse objects. The list is shared
 * with the sender, not copied, so changes made through either reference show up in both.
 */
namespace Prisaro.Event
{
	using System.Collections.Generic;

	using Ownion.Event;

	using Prisaro.Type;
	
	public class PaddockEvent : MVCEvent
	{
		public static readonly int PADDOCK_LOADED = EventIdProvider.GetNextId (typeof(PaddockEvent).Name + ".PADDOCK_LOADED");

		private List<Horse> _paddock;
		public List<Horse> paddock {
			get {
				return _paddock;
			}
		}

		public PaddockEvent (int eventId, List<Horse> paddock) : base (eventId)
		{
			_paddock = paddock;
		}
	}
}
