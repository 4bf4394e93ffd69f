namespace Avocadow.NodalEditor
{
	public static class NodableType
	{
		public const int ACCUMULATOR = 55;
		public const int ADD = 41;
		public const int AGENT_REFERENCE = 61;
		public const int AND = 35;
		public const int CHANGE_MAP = 40;
		public const int COUNTER = 20;
		public const int DISTANCE = 24;
		public const int EMPTY = 67;
		public const int EXTRACT_FLOAT = 52;
		public const int EXTRACT_POSITION = 30;
		public const int FETCH_ACTIVITY = 90;
		public const int FETCH_GRINDSOFT = 49;
		public const int FLOAT_LIST = 51;
		public const int FOLLOW_AGENT = 57;
		public const int FOLLOW_PATH = 25;
		public const int FREEZE_PLAYER = 31;
		public const int FREE_CUTSCENE_CAMERA = 13;
		public const int GUIDE_TO_MAP = 66;
		public const int HAS_STAMP = 101;
		public const int HORSE_BY_REQUIRMENT = 108;
		public const int HORSE_STAT = 78;
		public const int INTERACT = 47;
		public const int IS_OBJECTIVE_VALID = 37;
		public const int LENGTH = 27;
		public const int MULTIPLY = 46;
		public const int NATIVE_VALUE = 28;
		public const int OR = 34;
		public const int SUBSTRACT = 42;
		public const int VALUE_COMPARAISON = 23;
	}
}
