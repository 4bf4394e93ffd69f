using Assets.Source.Service;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class AddTimeScenarioNode : ScenarioNode
	{
		public float extraTime;

		private Ownion.Type.Timer _timer;
		private Avocadow.AI.Core.Msa.Timer _aiTimer;

		public AddTimeScenarioNode()
		{
			_scenarioType = ScenarioType.ADD_TIME;
		}

		public static Nodable Create()
		{
			AddTimeScenarioNode node = new AddTimeScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.ADD_TIME;
			return nodable;
		}

		public override void SetInt(int entryId, int value)
		{
			_timer = Provider<Ownion.Type.Timer>.instance.Get(value);
			_aiTimer = Provider<Avocadow.AI.Core.Msa.Timer>.instance.Get(value);
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			if (_timer != null)
			{
				_timer.AddTime(extraTime);
			}
			if (_aiTimer != null)
			{
				_aiTimer.AddTime(extraTime);
			}
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}

		public override void Clean(AbstractQuest quest)
		{
			_timer = null;
			_aiTimer = null;
		}
	}
}
