/*
 * Waits until an activity has been done count more times than when the node started, using the
 * activity model of the current scene. Execute records the current done count as a baseline and
 * binds a change handler. The handler cleans up and completes output 0 once the gain reaches count
 * and the changed type shares a bit with the configured activity.
 */
using Avocadow.Context;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using Prisaro.Model;
using Prisaro.Type.Enum;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class GrindActivityScenarioNode : ScenarioNode
	{

		private AbstractQuest _quest;
		private int _nodeId = -1;
		private int _treshold;
		private ActivityModel _activityModel;
		
		public GrindActivityScenarioNode() : base()
		{
			_scenarioType = ScenarioType.FETCH_ACTIVITY;
		}
		
		public GrindableActivityType activity
		{
			get;
			set;
		}
		
		public int count
		{
			get;
			set;
		}
		
		public static Nodable Create()
		{
			GrindActivityScenarioNode node = new GrindActivityScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.FETCH_ACTIVITY;
			return nodable;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_quest = quest;
			_nodeId = nodeId;
			_activityModel = service.GetDuplicate<ActivityModel>(service.GetModel<MapModel>().sceneId);
			_treshold = _activityModel.GetActivityDone((int)activity);
			_activityModel.allActivityDoneChanged.Bind(AllActivityDoneChangedHandler);
		}

		private void AllActivityDoneChangedHandler(int activityType)
		{
			// Example: baseline 3, the model now reports 8 for the changed type, and count is 5.
			// The diff is 5, which meets count if the bitwise test also passes.
			int diff = _activityModel.GetActivityDone(activityType) - _treshold;
			if ((((int)activity & activityType) != 0) && diff >= count)
			{
				// Clean runs first so the handler is unbound before the scenario moves on.
				Clean(_quest);
				actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
			}
		}

		public override void Clean(AbstractQuest quest)
		{
			if (_quest != null)
			{
				_activityModel.allActivityDoneChanged.Unbind(AllActivityDoneChangedHandler);
				_quest = null;
			}
		}
	}
}
