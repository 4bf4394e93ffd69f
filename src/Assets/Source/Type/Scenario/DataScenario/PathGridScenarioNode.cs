/*
 * Builds a random waypoint path over a rotated grid and registers it as a named waypoint graph.
 * Execute first lays out gridWidth by gridHeight points, bounceDistance apart and placed on the
 * terrain. It then walks from cell (firstX, firstZ) in one of eight directions per step, picking
 * among weighted candidates that never turn back and never leave the grid, until the summed step
 * time reaches maxExecutionTime. The visited points become a graph stored under pathName in the
 * player's path manager, and pathName is sent on output 0. Clean removes that graph again.
 */
using System.Collections.Generic;
using Avocadow.Collections;
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using QuestTool.Type;
using QuestTool.Scenario;

using Assets.Source.Service;

using Ownion.Context;
using Ownion.Service;

using Prisaro.Model;
namespace Assets.Source.Type.Scenario.DataScenario
{
    public class PathGridScenarioNode : ScenarioNode
    {
        private PlayerModel _playerModel;

        public PathGridScenarioNode()
        {
            pathName = string.Empty;
            origin = new Vector3();
            rotation = new Quaternion();
            gridWidth = 2;
            gridHeight = 2;
            bounceDistance = 10f;
            firstX = 0;
            firstZ = 0;
            firstDirection = 0;
            maxExecutionTime = 10f;
            maxSpeed = 10f;
            forwardScale = 1;
            leftTurnScale = 1;
            rightTurnScale = 1;
            leftDiagScale = 1;
            rightDiagScale = 1;
            _scenarioType = ScenarioType.GRID_PATH;
        }

        public string pathName { get; set; }

        public Vector3 origin { get; set; }

        public Quaternion rotation { get; set; }

        public int gridWidth { get; set; }

        public int gridHeight { get; set; }

        public float bounceDistance { get; set; }

        public int firstX { get; set; }

        public int firstZ { get; set; }

        public int firstDirection { get; set; }

        public float maxExecutionTime { get; set; }

        public float maxSpeed { get; set; }

        public int forwardScale { get; set; }

        public int leftTurnScale { get; set; }

        public int rightTurnScale { get; set; }

        public int leftDiagScale { get; set; }

        public int rightDiagScale { get; set; }

        public static Nodable Create()
        {
            var data = new PathGridScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)DataScenarioEnum.PATH_GRID;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            MapModel mapModel = service.GetModel<MapModel>();
            // Cell (w, h) holds the world point for column w and row h; the walk below indexes it
            // by (fx, fz).
            var generated = new FlatMatrix<Vector3>(gridWidth, gridHeight);
            _playerModel = service.GetModel<PlayerModel>();
            for (int w = 0; w < gridWidth; w++)
            {
                for (int h = 0; h < gridHeight; h++)
                {
                    float controlWorldX = origin.x + w * bounceDistance;
                    float controlWorldZ = origin.z + h * bounceDistance;
                    Vector3 controlWorldWp = new Vector3(controlWorldX, 0f, controlWorldZ);
                    // The unrotated offset from origin is turned by rotation and added back, so
                    // the whole grid pivots around origin.
                    Vector3 controlRelativeWp = controlWorldWp - origin;
                    controlRelativeWp = rotation * controlRelativeWp;
                    controlWorldWp = controlRelativeWp + origin;

                    // The y from the rotation is discarded; each point's height comes from the map
                    // terrain at its x and z.
                    generated.Set(w, h, new Vector3(controlWorldWp.x, Avocadow.Type.TerrainUtils.GetHeight(mapModel.terrain, controlWorldWp.x, controlWorldWp.z), controlWorldWp.z));
                }
            }

            var result = new List<Vector3>();
            var available = new List<int>();
            var wp = new Vector3();
            int previousDirection = firstDirection;
            int nextDirection = firstDirection;

            float executionTime = 0f;

            int fx = firstX;
            int fz = firstZ;
            int moveX = 0;
            int moveZ = 0;
            var gid = 0;
            // The starting cell is added before the loop, so the path holds one more point than
            // the number of steps.
            result.Add(generated[fx + moveX, fz + moveZ]);
            // Each step adds bounceDistance / maxSpeed. With the defaults, 10 / 10 = 1 per step
            // against a limit of 10, giving 10 steps and 11 points. The step time must be positive
            // for the loop to end.
            while (executionTime < maxExecutionTime)
            {
                // Directions are 0 = +z, 2 = +x, 4 = -z, 6 = -x, with odd values the diagonals
                // between them. The window previousDirection + 6 to + 10, modulo 8, gives five
                // candidates: left turn, left diagonal, forward, right diagonal, right turn. For
                // previousDirection 0 that is 6, 7, 0, 1, 2.
                if (fx > 0 && fz > 0 && fx < gridWidth - 1 && fz < gridHeight - 1)
                { // In the middle
                    for (int i = previousDirection + 6; i < previousDirection + 6 + 5; i++)
                    {
                        available.Add(i % 8);
                    }
                }
                else if (fz > 0 && fz < gridHeight - 1)
                { // Left or right
                    // On the left edge (fx 0) only 0 to 4 survive, which removes every -x move. On
                    // the right edge, 0 and 4 to 7 survive, which removes every +x move.
                    if (fx == 0)
                    {
                        for (int i = previousDirection + 6; i < previousDirection + 6 + 5; i++)
                        {
                            if (i % 8 <= 4)
                            {
                                available.Add(i % 8);
                            }
                        }
                    }
                    else
                    {
                        for (int i = previousDirection + 6; i < previousDirection + 6 + 5; i++)
                        {
                            if (i % 8 >= 4 || i % 8 == 0)
                            {
                                available.Add(i % 8);
                            }
                        }
                    }
                }
                else if (fx > 0 && fx < gridWidth - 1)
                { // Up or down
                    // On the bottom row (fz 0), 0, 1, 2, 6 and 7 survive, which removes every -z
                    // move. On the top row, 2 to 6 survive, which removes every +z move.
                    if (fz == 0)
                    {
                        for (int i = previousDirection + 6; i < previousDirection + 6 + 5; i++)
                        {
                            if (i % 8 <= 2 || i % 8 >= 6)
                            {
                                available.Add(i % 8);
                            }
                        }
                    }
                    else
                    {
                        for (int i = previousDirection + 6; i < previousDirection + 6 + 5; i++)
                        {
                            if (i % 8 >= 2 && i % 8 <= 6)
                            {
                                available.Add(i % 8);
                            }
                        }
                    }
                }
                else
                {
                    // Each corner allows one move along the border: (0,0) goes +x, (0, top) goes
                    // -z, (right, 0) goes +z and the last corner goes -x.
                    if (fx == 0 && fz == 0)
                    { // Start
                        available.Add(2);
                    }
                    else if (fx == 0 && fz == gridHeight - 1)
                    {
                        available.Add(4);
                    }
                    else if (fx == gridWidth - 1 && fz == 0)
                    {
                        available.Add(0);
                    }
                    else
                    {
                        available.Add(6);
                    }
                }

                var random = new List<int>();

                // Each candidate is repeated as often as its scale, so a uniform pick is a
                // weighted pick. With forwardScale 3, other scales 1 and previousDirection 0, the
                // list is 6, 7, 0, 0, 0, 1, 2, so forward has a 3/7 chance. A scale of 0 removes
                // that candidate. A corner move that fits no category keeps weight 1.
                for (int i = 0; i < available.Count; i++)
                {
                    var density = 1;

                    if ((available[i]) == previousDirection)
                    {
                        density = forwardScale;
                    }
                    else if ((available[i]) == (previousDirection + 1) % 8)
                    {
                        density = rightDiagScale;
                    }
                    else if ((available[i]) == (previousDirection + 7) % 8)
                    {
                        density = leftDiagScale;
                    }
                    else if ((available[i]) == (previousDirection + 6) % 8)
                    {
                        density = leftTurnScale;
                    }
                    else if ((available[i]) == (previousDirection + 2) % 8)
                    {
                        density = rightTurnScale;
                    }

                    for (int j = 0; j < density; j++)
                    {
                        random.Add(available[i]);
                    }
                }

                // The int overload of Random.Range excludes its upper bound, so any index of the
                // list can be drawn; the list needs at least one entry.
                nextDirection = random[Random.Range(0, random.Count)];

                // The first step always uses firstDirection, whatever was drawn, although a draw
                // still takes place.
                if (gid++ == 0)
                {
                    nextDirection = firstDirection;
                }

                // Turns the direction code into a grid offset: 1 to 3 move +x, 5 to 7 move -x, 7,
                // 0 and 1 move +z, 3 to 5 move -z.
                if (nextDirection >= 1 && nextDirection <= 3)
                {
                    moveX = 1;
                }
                else if (nextDirection >= 5 && nextDirection <= 7)
                {
                    moveX = -1;
                }

                if (nextDirection == 7 || nextDirection == 0 || nextDirection == 1)
                {
                    moveZ = 1;
                }
                else if (nextDirection >= 3 && nextDirection <= 5)
                {
                    moveZ = -1;
                }

                wp = generated[fx + moveX, fz + moveZ];

                result.Add(wp);
                executionTime += (bounceDistance / maxSpeed);
                previousDirection = nextDirection;
                fx += moveX;
                fz += moveZ;
                // Offsets are reset so that a direction without an x or z part leaves that axis
                // unchanged on the next step.
                moveX = 0;
                moveZ = 0;

                // The candidate list is reused across iterations and must start empty each step.
                available.Clear();
            }

            var graph = new Graph<Vector3>(true);
            graph.FillFromList(result);
            _playerModel.environment.pathManager.AddWaypointsGraph(pathName, graph);
            // Downstream nodes get the path by its name on output 0, not the points themselves.
            assignStringValue.Execute(new Tuple<int, int, string>(0, nodeId, pathName));
        }

        public override void Clean(AbstractQuest quest)
        {
            // _playerModel is only set by Execute, so Clean does nothing before a run. Clearing it
            // also makes a second Clean do nothing.
            if (_playerModel != null)
            {
                _playerModel.environment.pathManager.RemoveWaypointsGraph(pathName);
            }
            _playerModel = null;
        }
    }

}
