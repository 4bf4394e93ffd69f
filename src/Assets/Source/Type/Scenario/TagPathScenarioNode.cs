/*
 * Tags one waypoint of a named path graph. SetString entry 0 sets the path name, and Execute looks
 * up that graph in the player environment's path manager. It tags the node at index waypointId
 * with tagName and fires output 0. There is nothing to clean.
 */
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;
using Avocadow.Collections;
using Prisaro.Model;
using UnityEngine;
using Prisaro.Event;
using Ownion.Event;
using Assets.Source.Service;

namespace Assets.Source.Type.Scenario
{
    public class TagPathScenarioNode : ScenarioNode
    {
        /// <summary>
        /// Index into the graph's Nodes collection, 0 by default.
        /// </summary>
        public int waypointId { get; set; }
        public string tagName { get; set; }
        string _pathName = string.Empty;

        public TagPathScenarioNode()
        {
            waypointId = 0;
            tagName = "tag";
            _scenarioType = ScenarioType.TAG_WAYPOINT;
        }

        public static Nodable Create()
        {
            var node = new TagPathScenarioNode();
            var wrapper = new Nodable();
            wrapper.decorated = (INodableTarget)node;
            node.type = (int)ScenarioType.TAG_WAYPOINT;

            return wrapper;
        }
        
		public override void SetString(int entryId, string value)
		{
            if(entryId == 0)
                _pathName = value;
        }

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
            // The graph found by name is used directly, so the path name must be set through
            // SetString before Execute.
            var playerModel = service.GetModel<PlayerModel>();
            var worldPath = playerModel.environment.pathManager.GetWaypointsGraph(_pathName);
            worldPath.TagNode(worldPath.Nodes[waypointId], tagName);
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }

        public override void Clean(AbstractQuest quest)
        {

        }

    }
}
