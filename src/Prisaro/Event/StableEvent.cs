/*
 * Event listing switched horse ids under the SWITCH_STABLE_HORSES id, optionally with a new
 * current horse.
 */
using Ownion.Event;
using System.Collections.Generic;

namespace Prisaro.Event
{
	public class StableEvent : MVCEvent {

		private List<uint> _switchedHorsesIdList;
		private uint _newCurrentHorse;
		private bool _changeCurrentHorse;

		public static readonly int SWITCH_STABLE_HORSES = EventIdProvider.GetNextId("PaddockEvent.SWITCH_STABLE_HORSES");

		public List<uint> switchedHorsesIdList
		{
			get{ return _switchedHorsesIdList; }
		}

		public uint newCurrentHorse
		{
			get{ return _newCurrentHorse; }
		}

		public bool changeCurrentHorse
		{
			get{ return _changeCurrentHorse; }
		}

		public StableEvent (int eventId, List<uint> switchedHorsesIdList) : base(eventId) {
			_switchedHorsesIdList = switchedHorsesIdList;
		}

		/// <summary>
		/// Passing a new current horse also sets changeCurrentHorse to true; with the two-argument
		/// constructor the flag stays false and newCurrentHorse is 0, so handlers should test the
		/// flag rather than the id.
		/// </summary>
		public StableEvent (int eventId, List<uint> switchedHorsesIdList, uint newCurrentHorse) : base(eventId) {
			_switchedHorsesIdList = switchedHorsesIdList;
			_newCurrentHorse = newCurrentHorse;
			_changeCurrentHorse = true;
		}
	}
}
