using System.Collections.Generic;
using Ownion.Event;
using Ownion.Model;

namespace Prisaro.Model
{
	public class StartingApplicationModel : AbstractStateModel
	{
		private SortedList<int, MVCEvent> _startEvents = new SortedList<int, MVCEvent>();
		private bool _consumeATimedPack;

		public SortedList<int, MVCEvent> startEvents
		{
			get { return _startEvents; }
		}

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
