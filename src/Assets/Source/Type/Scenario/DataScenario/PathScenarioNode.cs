/*
 * Registers a hand-placed list of points as a named waypoint graph in the player's path manager.
 * The loop flag is passed to FillFromList along with the points, and pathName goes out on output
 * 0. Clean removes the graph by that name, but only if the path manager still lists it.
 */
using System.Collections.Generic;
using Avocadow.Collections;
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using QuestTool.Type;
using QuestTool.Scenario;

using Assets.Source.Service;
using Assets.Source.Type.Enum;

using Ownion.Context;
using Ownion.Service;

using Prisaro.Model;
using Prisaro.Service;

namespace Assets.Source.Type.Scenario.DataScenario
{
    public class PathScenarioNode : ScenarioNode
    {
        private PlayerModel _playerModel;

        /// <summary>
        /// One tuple is shared by every PathScenarioNode and is overwritten on each Execute, so a
        /// listener should read its values during the call.
        /// </summary>
        private static Tuple<int, int, string> resultTuple = new Tuple<int, int, string>(0, 0, string.Empty);

        public PathScenarioNode()
        {
            path = new List<Vector3>();
            pathName = string.Empty;
            loop = false;
            fitTerrain = true;
            _scenarioType = ScenarioType.PATH;
        }

        public string pathName { get; set; }

        public List<Vector3> path { get; set; }

        public bool fitTerrain { get; set; }

        public MapEnum map { get; set; }

        public bool loop { get; set; }

        public static Nodable Create()
        {
            var data = new PathScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)DataScenarioEnum.PATH;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            var playerModel = service.GetModel<PlayerModel>();
            var wp = new Graph<Vector3>(true);

            resultTuple.Set(0, nodeId, pathName);

            wp.FillFromList(path, loop);
            playerModel.environment.pathManager.AddWaypointsGraph(pathName, wp);

            // Kept for Clean, which needs the path manager that received the graph.
            _playerModel = playerModel;

            assignStringValue.Execute(resultTuple);
        }

        public override void Clean(AbstractQuest quest)
        {
            // The key check skips removal when the name is already gone, for example after an
            // earlier Clean.
            if (_playerModel != null && _playerModel.environment.pathManager.pathKeys.Contains(pathName))
            {
                _playerModel.environment.pathManager.RemoveWaypointsGraph(pathName);
            }
        }
    }

}
