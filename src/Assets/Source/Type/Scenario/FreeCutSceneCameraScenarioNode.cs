/*
 * Dispatches a map event that frees the cutscene camera for the cutscene id set by SetInt entry 1,
 * then completes on output 0.
 */
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using Prisaro.Event;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class FreeCutSceneCameraScenarioNode : ScenarioNode
	{
		public FreeCutSceneCameraScenarioNode() : base()
		{
			cutSceneId = -1;
			_scenarioType = ScenarioType.FREE_CUTSCENE_CAMERA;
		}

		public int cutSceneId
		{
			get;
			set;
		}

		public static Nodable Create()
		{
			FreeCutSceneCameraScenarioNode node = new FreeCutSceneCameraScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.FREE_CUTSCENE_CAMERA;
			return nodable;
		}
		
		public override void SetInt(int entryId, int value)
		{
			switch (entryId)
			{
				case 1:
					cutSceneId = value;
					break;
			}
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			// -1 is the constructor default, so an unconfigured node dispatches nothing but still
			// completes.
			if (cutSceneId != -1)
			{
				service.Dispatcher.Dispatch(new MapEvent(MapEvent.FREE_CUTSCENE_CAMERA, cutSceneId, false));
			}
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
