using System.Collections.Generic;
using Prisaro.Model;
using Prisaro.Type;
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
		private Dictionary<string, string> _texts = new Dictionary<string, string>();
		private List<string> _reminderObjectives = new List<string>();
		private StatRequirements _requirements;
		private int _requirePSMask;
		private List<Item> _itemRewards = new List<Item>();
		private List<int> _softCurrencyRewards = new List<int>();
		private List<int> _hardCurrencyRewards = new List<int>();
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

		public Dictionary<string, string> texts
		{
			get { return _texts; }
			set { _texts = value; }
		}

		public List<string> reminderObjectives
		{
			get { return _reminderObjectives; }
			set { _reminderObjectives = value; }
		}

		public StatRequirements requirements
		{
			get { return _requirements; }
			set { _requirements = value; }
		}

		public int requirePSMask
		{
			get { return _requirePSMask; }
			set { _requirePSMask = value; }
		}

		public List<Item> itemRewards
		{
			get { return _itemRewards; }
			set { _itemRewards = value; }
		}

		public List<int> softCurrencyRewards
		{
			get { return _softCurrencyRewards; }
			set { _softCurrencyRewards = value; }
		}

		public List<int> hardCurrencyRewards
		{
			get { return _hardCurrencyRewards; }
			set { _hardCurrencyRewards = value; }
		}

		public int lastScore
		{
			get { return _lastScore; }
			set { _lastScore = value; }
		}
	}
}
