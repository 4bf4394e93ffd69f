/*
 * Draws the current navigation objective as a polyline on a UILineRenderer, starting at the player
 * and running through the objective's points mapped into the line's 2D space. ModelsReady picks
 * the current map and subscribes to objective changes. Each change picks a mode from the objective
 * mask: a smart path redrawn whenever the navigation service reports a computed path, or a direct
 * path to the destinations redrawn on every locomotion change. Each mode unbinds the other mode's
 * handler, and objectives without either bit unbind both and hide the line.
 */
using Avocadow.AI.Core.Msa;
using Prisaro.Service;
using Prisaro.Model;
using QuestTool.Map;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ownion.Mediator;

namespace Prisaro.Mediator
{
    [AddComponentMenu("Scripts/Prisaro/Mediator/GUI/PathRendererMediator")]
    public class PathRendererMediator : AbstractMediator
    {
        private UILineRenderer _lineRenderer;
        private NavigationModel _navigationModel;
        private PlayerModel _playerModel;
        private MapModel _mapModel;
        private NavigationService _navigationService;
        private Objective _currentObjective;
        private WorldMap _currentMap;

        public override void Initialize()
        {
            this._lineRenderer = base.GetComponent<UILineRenderer>();
            this._navigationModel = GetModel<NavigationModel>();
            this._navigationService = GetService<NavigationService>();
            // MapModel is optional here; without it ModelsReady returns early and no objective
            // subscription is made.
            if (ModelExists<MapModel>())
            {
                _mapModel = WaitModel<MapModel>();
            }
            this._playerModel = WaitModel<PlayerModel>();
        }

        public override void ModelsReady()
        {
            // Without a map graph there is no _currentMap for WorldToLocalSpace, so nothing is
            // bound or drawn.
            if (this._mapModel == null || this._mapModel.mapGraph == null)
            {
                return;
            }
            this._currentMap = this._mapModel.CurrentMapGraphNode().Content;
            if (this._navigationModel != null)
            {
                this._navigationModel.objectiveChanged.Bind(ObjectiveChangedHandler);
                this.ObjectiveChangedHandler(this._navigationModel.CurrentObjective());
            }
        }

        public void ObjectiveChangedHandler(Objective objective)
        {
            this._currentObjective = objective;
            // Mask 10 covers bits 2 and 8; for example mask 8 draws the smart path, mask 2 draws
            // the direct path, and mask 1 hides the line.
            if (objective != null && (objective.mask & 10) != 0)
            {
                if ((objective.mask & 8) != 0)
                {
                    // Locomotion updates are unbound so that DrawPath does not overwrite the smart
                    // path as the player moves.
                    if (_playerModel.locomotionModule.changed.HasCallback(PlayerMovedHandler))
                    {
                        _playerModel.locomotionModule.changed.Unbind(PlayerMovedHandler);
                    }
                    if (!_navigationService.pathComputed.HasCallback(PathComputedHandler))
                    {
                        _navigationService.pathComputed.Bind(PathComputedHandler);
                    }
                    this.DrawSmartPath();
                }
                else
                {
                    // The direct path is redrawn on every locomotion change so that its first
                    // point follows the player.
                    if (!_playerModel.locomotionModule.changed.HasCallback(PlayerMovedHandler))
                    {
                        _playerModel.locomotionModule.changed.Bind(PlayerMovedHandler);
                    }
                    if (_navigationService.pathComputed.HasCallback(PathComputedHandler))
                    {
                        _navigationService.pathComputed.Unbind(PathComputedHandler);
                    }
                    this.DrawPath();
                }
            }
            else
            {
                if (this._navigationService.pathComputed.HasCallback(PathComputedHandler))
                {
                    this._navigationService.pathComputed.Unbind(PathComputedHandler);
                }
                if (_playerModel.locomotionModule.changed.HasCallback(PlayerMovedHandler))
                {
                    _playerModel.locomotionModule.changed.Unbind(PlayerMovedHandler);
                }
                this.HidePath();
            }
        }

        private void PathComputedHandler(float t)
        {
            this.DrawSmartPath();
        }

        private void PlayerMovedHandler(Environment env)
        {
            this.DrawPath();
        }

        private void HidePath()
        {
            // Two zero points collapse the line to nothing visible; SetAllDirty forces the
            // renderer to rebuild with the new points.
            this._lineRenderer.Points = new Vector2[] { new Vector2(), new Vector2() };
            this._lineRenderer.SetAllDirty();
        }

        public void DrawSmartPath()
        {
            // The smart path starts at the navigation service's player agent, while DrawPath
            // starts at the player model's agent.
            List<Vector3> points = this._currentObjective.smartPath;
            // One extra slot holds the player position, so an empty list still produces a
            // single-point line.
            Vector2[] linePoints = new Vector2[points.Count + 1];
            linePoints[0] = this.WorldToLocalSpace(this._navigationService.playerAgent.actor.position);
            for (int i = 0; i < points.Count; i++)
            {
                linePoints[i + 1] = this.WorldToLocalSpace(points[i]);
            }
            this._lineRenderer.Points = linePoints;
            this._lineRenderer.SetAllDirty();
        }

        public void DrawPath()
        {
            List<Vector3> points = this._currentObjective.destinations;
            Vector2[] linePoints = new Vector2[points.Count + 1];
            linePoints[0] = this.WorldToLocalSpace(this._playerModel.agent.actor.position);
            for (int i = 0; i < points.Count; i++)
            {
                linePoints[i + 1] = this.WorldToLocalSpace(points[i]);
            }
            this._lineRenderer.Points = linePoints;
            this._lineRenderer.SetAllDirty();
        }

        /// <summary>
        /// Shifts by half the map size and then halves; for map size x = 200, world x -100 gives 0
        /// and world x 100 gives 100. World z becomes the line's y.
        /// </summary>
        public Vector2 WorldToLocalSpace(Vector3 worldPosition)
        {
            return new Vector2
            {
                x = (worldPosition.x + this._currentMap.size.x / 2.0f) / 2.0f,
                y = (worldPosition.z + this._currentMap.size.z / 2.0f) / 2.0f
            };
        }

        /// <summary>
        /// Only the pathComputed binding is removed here, and only if it is present.
        /// </summary>
        public override void Destroy()
        {
            if (this._navigationService != null && this._navigationService.pathComputed.HasCallback(PathComputedHandler))
            {
                this._navigationService.pathComputed.Unbind(PathComputedHandler);
            }
        }

    }
}
