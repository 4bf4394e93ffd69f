using Ownion.Event;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class TrainingEvent : MVCEvent
	{
		public static readonly int UI_SELECT_TRAINING = EventIdProvider.GetNextId("TrainingEvent.UI_SELECT_TRAINING");
		public static readonly int UI_BACK = EventIdProvider.GetNextId("TrainingEvent.UI_BACK");
		public static readonly int START = EventIdProvider.GetNextId("TrainingEvent.START");
		public static readonly int SKIP = EventIdProvider.GetNextId("TrainingEvent.SKIP");
		public static readonly int END = EventIdProvider.GetNextId("TrainingEvent.END");

		private HorseStatEnum _type;
		private bool _tutorial;
		private Trainer _trainer;

		public TrainingEvent(int eventId, HorseStatEnum type) : base(eventId)
		{
			_type = type;
		}

		public TrainingEvent(int eventId, bool tutorial) : base(eventId)
		{
			_tutorial = tutorial;
		}

		public TrainingEvent(int eventId, Trainer trainer) : base(eventId)
		{
			_trainer = trainer;
		}

		public HorseStatEnum type
		{
			get { return _type; }
		}

		public bool tutorial
		{
			get { return _tutorial; }
		}

		public Trainer trainer
		{
			get { return _trainer; }
		}
	}
}
