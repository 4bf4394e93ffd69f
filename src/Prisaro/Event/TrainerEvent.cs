/*
 * Internal event for trainers: one constructor passes parsed JSON arrays for trainers, trainings
 * and upgrades, others pass a single Trainer or a trainer index, and the last carries only the id.
 * Values not set by the chosen constructor stay null, or 0 for trainerIndex.
 */
using Ownion.Event;

using Prisaro.Type;

using Json.Parser;

namespace Prisaro.Event
{
	internal class TrainerEvent : MVCEvent
	{
		private Trainer _trainer;

		public Trainer trainer
		{
			get { return _trainer; }
		}

		private JSON[] _trainers;

		public JSON[] trainers
		{
			get { return _trainers; }
		}

		private JSON[] _trainings;

		public JSON[] trainings
		{
			get { return _trainings; }
		}

		private JSON[] _upgrades;

		public JSON[] upgrades
		{
			get { return _upgrades; }
		}

		private int _trainerIndex;

		public int trainerIndex
		{
			get { return _trainerIndex; }
		}

		public static readonly int CONFIGURE = EventIdProvider.GetNextId("TrainerEvent.CONFIGURE");
		public static readonly int PURCHASE = EventIdProvider.GetNextId("TrainerEvent.PURCHASE");
		public static readonly int UPGRADE_START = EventIdProvider.GetNextId("TrainerEvent.UPGRADE_START");
		public static readonly int UPGRADE_SKIP = EventIdProvider.GetNextId("TrainerEvent.UPGRADE_SKIP");
		public static readonly int UPGRADE_END = EventIdProvider.GetNextId("TrainerEvent.UPGRADE_END");
        
        public static readonly int UI_SELECT = EventIdProvider.GetNextId("TrainerEvent.UI_SELECT");

		/// <summary>
		/// The three arrays are stored by reference, not copied.
		/// </summary>
		public TrainerEvent(int eventId, JSON[] trainers, JSON[] trainings, JSON[] upgrades)
			: base(eventId)
		{
			_trainers = trainers;
			_trainings = trainings;
			_upgrades = upgrades;
		}

		public TrainerEvent(int eventId, Trainer trainer)
			: base(eventId)
		{
			_trainer = trainer;
		}

		/// <summary>
		/// An index of 0 looks the same as no index, since the other constructors also leave
		/// trainerIndex at 0.
		/// </summary>
		public TrainerEvent(int eventId, int trainerIndex)
			: base(eventId)
		{
			_trainerIndex = trainerIndex;
		}

		public TrainerEvent(int eventId)
			: base(eventId)
		{

		}
	}
}
