using Avocadow.Collections;
using Avocadow.NodalEditor;
using Ownion.Service;
using QuestTool.Enum;
using QuestTool.Type;
using Signal;
using UnityEngine;

namespace Assets.Source.Service
{
	public class ScenarioService : AbstractService
	{
		#region Ids
		public static readonly int STORY_QUEST = 0;
		public static readonly int CHALLENGE = 1;
		public static readonly int PS_QUEST = 2;
		public static readonly int CONTEXTUAL = 3;
		public static readonly int RANDOM_EVENTS = 4;
		#endregion

		private AbstractQuest _currentQuest;
		private Graph<Nodable> _scenario;
		private GameObject _root;
		private Signal<bool> _terminate = new Signal<bool>();

		public ScenarioService()
		{
		}

		public AbstractQuest currentQuest
		{
			get { return _currentQuest; }
		}

		public bool isStarted
		{
			get { return _currentQuest != null; }
		}

		public Signal<bool> terminate
		{
			get { return _terminate; }
		}

		public Graph<Nodable> scenario
		{
			get { return _scenario; }
		}

		public GameObject root
		{
			get { return _root; }
		}

		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		public void StartScenario(Graph<Nodable> scenario, AbstractQuest quest, GameObject root)
		{
			_scenario = scenario;
			_root = root;
			_currentQuest = quest;
			quest.state = QuestState.RUNNING;
		}

		public void StopCurrentScenario(QuestState state, bool interrupted = false)
		{
			if (_currentQuest == null)
			{
				return;
			}

			AbstractQuest quest = _currentQuest;
			_currentQuest = null;
			_scenario = null;
			quest.state = state;

			if (!interrupted)
			{
				_terminate.Execute(state == QuestState.SUCCESS);
			}
		}

		public override void Destroy()
		{
			_terminate.Dispose();
		}
	}
}
