using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type.Enum;
using QuestTool.Enum;
using QuestTool.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The quests of a map (one model for each map): the story quest running there; mainQuestActiveChanged tells
	/// each change of it. The challenge being played (challengeActive; challengeActiveChanged tells whether one is);
	/// challengeSkipped tells the id of a challenge whose waiting time was skipped. challenges are the map's
	/// challenges.
	/// </summary>
	public class QuestModel : AbstractStateModel
	{
		private StoryQuest _mainQuestActive;
		private Signal<bool> _mainQuestActiveChanged = new Signal<bool>();
		private AbstractChallenge _challengeActive;
		private Signal<bool> _challengeActiveChanged = new Signal<bool>();
		private Signal<int> _challengeSkipped = new Signal<int>();
		private List<AbstractChallenge> _challenges = new List<AbstractChallenge>();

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

		/// <summary>
		/// Whether an activity of that kind can start beside what runs: no challenge is being played and the
		/// story quest's scenario is not running.
		/// </summary>
		public bool CanDoParallelActivity(ParallelActivityType activityType)
		{
			return _challengeActive == null &&
				(_mainQuestActive == null || _mainQuestActive.state != QuestState.RUNNING);
		}

		public override void Destroy()
		{
			base.Destroy();
			_mainQuestActiveChanged.Dispose();
			_challengeActiveChanged.Dispose();
			_challengeSkipped.Dispose();
		}
	}
}
