/*
 * Carries horse-related changes: a personality stamp, speed, jump and stamina deltas, a confidence
 * time progression value, or a new name, each paired with one of the ids below. All payload fields
 * are read-only from outside, and each constructor fills only its own subset. Untouched fields
 * keep their defaults: a null horse, the SHALLOW_WATER stamp, zero deltas, an empty name and
 * synchronize set to true. Which fields are meaningful therefore depends on the constructor that
 * built the event.
 */
namespace Prisaro.Event
{
	using Ownion.Event;
	using Prisaro.Type;

	using QuestTool.Enum;

	public class HorseEvent : MVCEvent
	{
		public static readonly int ADD_STAMP = EventIdProvider.GetNextId (typeof(HorseEvent).Name + ".ADD_STAMP");
		public static readonly int UPGRADE_TIER = EventIdProvider.GetNextId (typeof(HorseEvent).Name + ".UPDATE_TIER");
		public static readonly int ADD_HORSES = EventIdProvider.GetNextId (typeof(HorseEvent).Name + ".ADD_HORSES");
		public static readonly int UPDATE_SKILL = EventIdProvider.GetNextId (typeof(HorseEvent).Name + ".UPDATE_SKILL");
		public static readonly int UPDATE_CONFIDENCE = EventIdProvider.GetNextId (typeof(HorseEvent).Name + ".UPDATE_CONFIDENCE");
		public static readonly int UPDATE_CONFIDENCE_TIME_PROGRESSION = EventIdProvider.GetNextId (typeof(HorseEvent).Name + ".UPDATE_CONFIDENCE_TIME_PROGRESSION");
		public static readonly int SET_HORSE_NAME = EventIdProvider.GetNextId (typeof(HorseEvent).Name + ".SET_HORSE_NAME");
		/// <summary>
		/// This key is a bare string with no type-name prefix, unlike the other ids in this class.
		/// </summary>
		public static readonly int INITIALIZE_DIVINE_FAMILY = EventIdProvider.GetNextId ("INITIALIZE_DIVINE_FAMILY");
		
		private PersonalityStampEnum _stamp = PersonalityStampEnum.SHALLOW_WATER;
		public PersonalityStampEnum stamp {
			get { return _stamp; }
		}
		
		private int _deltaSpeed;
		public int deltaSpeed {
			get { return _deltaSpeed; }
		}
		
		private int _deltaJump;
		public int deltaJump {
			get { return _deltaJump; }
		}
		
		private int _deltaStamina;
		public int deltaStamina {
			get { return _deltaStamina; }
		}
		
		private int _confidenceTimeProgression;
		public int confidenceTimeProgression {
			get { return _confidenceTimeProgression; }
		}
		
		private Horse _horse;
		public Horse horse {
			get { return _horse; }
		}
		
		private string _horseName = string.Empty;
		public string horseName {
			get { return _horseName; }
		}
		
		/// <summary>
		/// Defaults to true, and only the stat-delta constructor accepts a value for it. That
		/// constructor's parameter also defaults to true.
		/// </summary>
		private bool _synchronize = true;
		public bool synchronize {
			get { return _synchronize; }
		}
		
		/// <summary>
		/// Sets the horse and the stamp. The deltas stay 0 and the name stays empty.
		/// </summary>
		public HorseEvent (int key, Horse horse, PersonalityStampEnum stamp) : base (key)
		{
			_horse = horse;
			_stamp = stamp;
		}
		
		/// <summary>
		/// The parameter order is speed, jump, stamina. For example, (key, h, 2, 0, -1) yields
		/// deltaSpeed 2, deltaJump 0 and deltaStamina -1.
		/// </summary>
		public HorseEvent (int key, Horse horse, int deltaSpeed, int deltaJump, int deltaStamina, bool synchronize = true) : base (key)
		{
			_horse = horse;
			_deltaJump = deltaJump;
			_deltaSpeed = deltaSpeed;
			_deltaStamina = deltaStamina;
			_synchronize = synchronize;
		}
		
		/// <summary>
		/// Sets no horse: horse stays null and stamp stays SHALLOW_WATER, so only
		/// confidenceTimeProgression carries data.
		/// </summary>
		public HorseEvent (int key, int confidenceTimeProgression) : base (key)
		{
			_confidenceTimeProgression = confidenceTimeProgression;
		}
		
		/// <summary>
		/// Sets the horse and a new name, while the stat deltas remain 0.
		/// </summary>
		public HorseEvent (int key, Horse horse, string horseName) : base (key)
		{
			_horse = horse;
			_horseName = horseName;
		}
	}
}
