/*
 * Guides the player toward another map by pointing the quest objective at the exit that leads
 * there. If the current scene already is mapId, the node finishes at once. Otherwise A* over the
 * map graph finds a route, and the edge to the first step gives the exit access position. That
 * position becomes the objective destination or a cap, depending on the objective mask bits. It is
 * also written to slot 1 before output 0 completes.
 */
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using Assets.Source.View.Map;
using Prisaro.Collection.Graph;
using Prisaro.Event;
using Prisaro.Model;
using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Map;
using Avocadow.AI.Pathfinding;
using System.Collections.Generic;

namespace Assets.Source.Type.Scenario
{
	public class GuideToMapScenarioNode : ScenarioNode
	{
		public int						mapId = -1;

		public GuideToMapScenarioNode() : base()
		{
			_scenarioType = ScenarioType.GUIDE_TO_MAP;
		}

		public static Nodable Create()
		{
			GuideToMapScenarioNode node = new GuideToMapScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.GUIDE_TO_MAP;
			return nodable;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			MapModel mapModel = service.GetModel<MapModel>();
			if (mapModel.sceneId == mapId) 
			{
				actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
				return;
			}

			GraphNode<WorldMap> targetMapNode = mapModel.mapGraph.SearchNode((n) => {
				return n.Content.id == mapId;
			});

			// The code treats the top of this stack as the map next to the current one, whose edge
			// holds the exit.
			Stack<GraphNode<WorldMap>> path = AStar<WorldMap>.GetPath(mapModel.CurrentMapGraphNode(), targetMapNode);

			if (path != null && path.Count != 0)
			{
				GraphEdge<WorldMap> edge = mapModel.CurrentMapGraphNode().GetEdgeTo(path.Peek());
				MapEdgeConnection connection = edge.content as MapEdgeConnection;
				Access exitAccess = connection.exitAccess;
				
				if ((quest.objective.mask & (int)QuestObjective.Type.MAP) != 0)
				{
					quest.objective.ChangeDestination(quest.objective.targetMap, exitAccess.position);
				}
				if ((quest.objective.mask & (int)QuestObjective.Type.CAPS) != 0)
				{
					// Example: the exit gets a cap of radius 150 whenever the CAPS bit is set in
					// the mask.
					quest.objective.AddCaps(exitAccess.position, 150f);
				}
				
				assignVector3Value.Execute(new Tuple<int, int, Vector3>(1, nodeId, exitAccess.position));
			}
			// Output 0 completes whether or not a path was found.
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}

		public override void Clean(AbstractQuest quest)
		{
			//nothing to clean
		}
	}
}
