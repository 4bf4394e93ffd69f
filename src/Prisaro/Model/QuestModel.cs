using System.Collections.Generic;
using Assets.Source.Type.Quest;
using Assets.Source.Type.Quest.Contextual;
using Ownion.Model;
using Prisaro.Type.Enum;
using QuestTool.Enum;
using QuestTool.Quest.PersonalityStamp;
using QuestTool.Scenaries;
using QuestTool.Type;
using Signal;

namespace Prisaro.Model
{
	public class QuestModel : AbstractStateModel
	{
		private PersonalityStampQuest _stampQuestActive;
		private List<int> _challengeThresholds = new List<int>();
		private Dictionary<int, AbstractChallenge> _challengeIdToChallenge = new Dictionary<int, AbstractChallenge>();
		private bool _challengeLoaded;
		private List<ContextualQuest> _contextualQuest = new List<ContextualQuest>();
		private bool _contextualQuestLoaded;
		public static readonly int REQUIREMENT_MIN_JUMP = 0;
		public static readonly int REQUIREMENT_MIN_SPEED = 0;
		public static readonly int REQUIREMENT_MIN_STAMINA = 0;

		private StoryQuest _mainQuestActive;
		private Signal<bool> _mainQuestActiveChanged = new Signal<bool>();
		private AbstractChallenge _challengeActive;
		private Signal<bool> _challengeActiveChanged = new Signal<bool>();
		private Signal<int> _challengeSkipped = new Signal<int>();
		private List<AbstractChallenge> _challenges = new List<AbstractChallenge>();
		private List<PersonalityStampQuest> _stampQuests = new List<PersonalityStampQuest>();
		private List<PanoramaPoint> _panoramaPoints = new List<PanoramaPoint>();
		private List<StampGate> _stampGates = new List<StampGate>();
		private List<QuestDependency> _dependencies = new List<QuestDependency>();

		public StoryQuest mainQuestActive
		{
			get { return _mainQuestActive; }
			set
			{
				_mainQuestActive = value;
				_mainQuestActiveChanged.Execute(value != null);
			}
		}

		public Signal<bool> mainQuestActiveChanged
		{
			get { return _mainQuestActiveChanged; }
		}

		public AbstractChallenge challengeActive
		{
			get { return _challengeActive; }
			set
			{
				_challengeActive = value;
				_challengeActiveChanged.Execute(value != null);
			}
		}

		public Signal<bool> challengeActiveChanged
		{
			get { return _challengeActiveChanged; }
		}

		public Signal<int> challengeSkipped
		{
			get { return _challengeSkipped; }
		}

		public List<AbstractChallenge> challenges
		{
			get { return _challenges; }
		}

		public List<PersonalityStampQuest> stampQuests
		{
			get { return _stampQuests; }
		}

		public List<PanoramaPoint> panoramaPoints
		{
			get { return _panoramaPoints; }
		}

		public List<StampGate> stampGates
		{
			get { return _stampGates; }
			set { _stampGates = value; }
		}

		public List<QuestDependency> dependencies
		{
			get { return _dependencies; }
			set { _dependencies = value; }
		}

		public bool CanDoParallelActivity(ParallelActivityType activityType)
		{
			return _challengeActive == null &&
				(_mainQuestActive == null || _mainQuestActive.state != QuestState.RUNNING || (_mainQuestActive.activityMask & (int)activityType) != 0);
		}

		public override void Destroy()
		{
			base.Destroy();
			_mainQuestActiveChanged.Dispose();
			_challengeActiveChanged.Dispose();
			_challengeSkipped.Dispose();
		}

		public List<int> challengeThresholds
		{
			get { return _challengeThresholds; }
			set { _challengeThresholds = value; }
		}

		public Dictionary<int, AbstractChallenge> challengeIdToChallenge
		{
			get { return _challengeIdToChallenge; }
			set { _challengeIdToChallenge = value; }
		}

		public bool challengeLoaded
		{
			get { return _challengeLoaded; }
			set { _challengeLoaded = value; }
		}

		public List<ContextualQuest> contextualQuest
		{
			get { return _contextualQuest; }
			set { _contextualQuest = value; }
		}

		public bool contextualQuestLoaded
		{
			get { return _contextualQuestLoaded; }
			set { _contextualQuestLoaded = value; }
		}

		public PersonalityStampQuest stampQuestActive
		{
			get { return _stampQuestActive; }
			set { _stampQuestActive = value; }
		}
	}
}
