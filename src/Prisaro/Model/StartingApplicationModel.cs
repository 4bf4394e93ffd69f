using System.Collections.Generic;
using Ownion.Event;
using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The events that a game session runs one after the other once it has started (daily reward, rating,
	/// timed pack ...), by their order; READY once all of them have run.
	/// </summary>
	public class StartingApplicationModel : AbstractStateModel
	{
		private SortedList<int, MVCEvent> _startEvents = new SortedList<int, MVCEvent>();
		private bool _consumeATimedPack;

		public SortedList<int, MVCEvent> startEvents
		{
			get { return _startEvents; }
		}

		/// <summary>A timed pack was bought before the start events were done.</summary>
		public bool consumeATimedPack
		{
			get { return _consumeATimedPack; }
			set { _consumeATimedPack = value; }
		}

		public override void Reset()
		{
			_startEvents.Clear();
		}
	}
}
