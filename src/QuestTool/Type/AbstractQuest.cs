using Prisaro.Model;
using QuestTool.Enum;
using Signal;

namespace QuestTool.Type
{
	public abstract class AbstractQuest
	{
		private int _uid;
		private QuestType _type = QuestType.NONE;
		private QuestState _state;
		private Signal<QuestState> _stateChanged = new Signal<QuestState>();
		private int _objectivesCompleted;
		private Signal<int> _changed = new Signal<int>();
		private Objective _objective;
		private int _lastScore;

		public int uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		public QuestType type
		{
			get { return _type; }
			set { _type = value; }
		}

		public QuestState state
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					_state = value;
					_stateChanged.Execute(value);
				}
			}
		}

		public Signal<QuestState> stateChanged
		{
			get { return _stateChanged; }
		}

		public int objectivesCompleted
		{
			get { return _objectivesCompleted; }
			set
			{
				_objectivesCompleted = value;
				_changed.Execute(value);
			}
		}

		public Signal<int> changed
		{
			get { return _changed; }
		}

		public Objective objective
		{
			get { return _objective; }
			set { _objective = value; }
		}

		public int lastScore
		{
			get { return _lastScore; }
			set { _lastScore = value; }
		}
	}
}
