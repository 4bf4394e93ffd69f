using System.Collections.Generic;
using Avocadow.AI.Core.Msa;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Prisaro.Model;
using Prisaro.Type;
using QuestTool.Enum;
using Signal;
using UnityEngine;

namespace QuestTool.Type
{
	public abstract class AbstractQuest
	{
		private int _uid;
		private QuestType _type = QuestType.NONE;
		private QuestState _state;
		private List<int> _itemsIdRewards = new List<int>();
		private string _title;
		private int _mapId;
		private Vector3 _position;
		private Quaternion _rotation = Quaternion.identity;
		private string _marker;
		private QuestGiver _questGiver;
		private Agent _npc;
		private Graph<Nodable> _preScenario;
		private Graph<Nodable> _scenario;
		private Graph<Nodable> _postScenario;
		private List<string> _textFiles = new List<string>();
		private List<string> _textKeys = new List<string>();
		private List<string> _textIndex = new List<string>();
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
		private Vector3 _eulerAngles;
		private List<string> _reminderFiles;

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

		public List<int> itemsIdRewards
		{
			get { return _itemsIdRewards; }
			set { _itemsIdRewards = value; }
		}

		public string title
		{
			get { return _title; }
			set { _title = value; }
		}

		public int mapId
		{
			get { return _mapId; }
			set { _mapId = value; }
		}

		public Vector3 position
		{
			get { return _position; }
			set { _position = value; }
		}

		public Quaternion rotation
		{
			get { return _rotation; }
			set { _rotation = value; }
		}

		public string marker
		{
			get { return _marker; }
			set { _marker = value; }
		}

		public QuestGiver questGiver
		{
			get { return _questGiver; }
			set { _questGiver = value; }
		}

		public Agent npc
		{
			get { return _npc; }
			set { _npc = value; }
		}

		public Graph<Nodable> preScenario
		{
			get { return _preScenario; }
			set { _preScenario = value; }
		}

		public Graph<Nodable> scenario
		{
			get { return _scenario; }
			set { _scenario = value; }
		}

		public Graph<Nodable> postScenario
		{
			get { return _postScenario; }
			set { _postScenario = value; }
		}

		public List<string> textFiles
		{
			get { return _textFiles; }
			set { _textFiles = value; }
		}

		public List<string> textKeys
		{
			get { return _textKeys; }
			set { _textKeys = value; }
		}

		public List<string> textIndex
		{
			get { return _textIndex; }
			set { _textIndex = value; }
		}

		public Vector3 eulerAngles
		{
			get { return _eulerAngles; }
			set { _eulerAngles = value; }
		}

		public List<string> reminderFiles
		{
			get { return _reminderFiles; }
			set { _reminderFiles = value; }
		}
	}
}
