/*
 * Keeps a set of UI indicator instances matched to the active caps of the navigation model's
 * current objective. On each update tick it rotates each indicator toward its caps position
 * relative to the player. When the objective changes, the subscription moves to the new
 * objective's own changed signal. Both paths then run CurrentObjectiveChangedHandler, which grows
 * or shrinks the instance list. It also keeps UpdateCapsPosition bound to the update service only
 * while at least one caps is active.
 */
using Prisaro.Model;
using Prisaro.Mediator;
using Prisaro.Service;
using Ownion.Mediator;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Mediator.Map
{
    public class NavigationCapsMediator : AbstractMediator
    {
        private NavigationModel _navigationModel;
        private UpdateService _updateService;
        private PlayerModel _playerModel;

        /// <summary>
        /// Parallel lists: index i of _currentCapsInstances and of _currentCapsTransform refer to
        /// the same instance, so they are always added to and removed from together.
        /// </summary>
        private List<GameObject> _currentCapsInstances = new List<GameObject>();
        private List<RectTransform> _currentCapsTransform = new List<RectTransform>();
        private Objective _currentObjective;

        /// <summary>
        /// Instantiated once per active caps; its RectTransform is cached at creation, so the
        /// prefab is expected to have one.
        /// </summary>
        public GameObject capsPrefab;

        public override void Initialize()
        {
            _navigationModel = GetModel<NavigationModel>();
            _playerModel = GetModel<PlayerModel>();
            _updateService = GetService<UpdateService>();
            _navigationModel.objectiveChanged.Bind(ObjectiveChangedHandler);

        }

        /// <summary>
        /// Only the current objective may trigger rebuilds, so the old objective's changed callback
        /// is removed before the new one is bound; a null objective ends up clearing every
        /// instance.
        /// </summary>
        private void ObjectiveChangedHandler(Objective objective)
        {
            if (_currentObjective != null && _currentObjective.changed.HasCallback(CurrentObjectiveChangedHandler))
            {
                _currentObjective.changed.Unbind(CurrentObjectiveChangedHandler);
            }
            _currentObjective = objective;
            if (_currentObjective != null)
            {
                _currentObjective.changed.Bind(CurrentObjectiveChangedHandler);
            }
            // Run directly so the instance count matches the new objective now rather than on its
            // next change.
            CurrentObjectiveChangedHandler(objective);
        }

        private void CurrentObjectiveChangedHandler(Objective objective)
        {
            // A null objective counts as zero caps, which destroys all instances and unbinds the
            // update below.
            int currentActiveCapsCounter = objective != null ? objective.activeCapsIds.Count : 0;
            while (currentActiveCapsCounter > _currentCapsInstances.Count)
            {
                GameObject instance = Instantiate(capsPrefab);
                instance.transform.SetParent(transform, false);
                // New instances go first under this transform, so they draw behind siblings placed
                // later.
                instance.transform.SetAsFirstSibling();
                _currentCapsInstances.Add(instance);
                _currentCapsTransform.Add(instance.GetComponent<RectTransform>());
            }

            // Removes from the front, for example 3 instances and 1 active caps destroys indices 0
            // and 1 and keeps the last created one.
            while (currentActiveCapsCounter < _currentCapsInstances.Count)
            {
                Destroy(_currentCapsInstances[0]);
                _currentCapsInstances[0] = null;
                _currentCapsInstances.RemoveAt(0);
                _currentCapsTransform.RemoveAt(0);
            }

            // HasCallback guards keep UpdateCapsPosition bound at most once, and only while there
            // is something to rotate.
            if (currentActiveCapsCounter == 0 && _updateService.updated.HasCallback(UpdateCapsPosition))
            {
                _updateService.updated.Unbind(UpdateCapsPosition);
            }
            else if (currentActiveCapsCounter > 0 && !_updateService.updated.HasCallback(UpdateCapsPosition)) { 
                _updateService.updated.Bind(UpdateCapsPosition);
            }

        }

        private void UpdateCapsPosition(float deltaTime)
        {
            if (_currentObjective == null)
            {
                return;
            }

            // Pairs activeCapsIds[i] with instance i; bounded by both counts in case they differ
            // during a tick.
            for(int i = 0; i < _currentObjective.activeCapsIds.Count && i < _currentCapsInstances.Count; ++i)
            {
                int id = _currentObjective.activeCapsIds[i];
                // The caps id, not the loop index, selects the position and radius.
                Vector3 dir = _currentObjective.capsPosition[id] - _playerModel.agent.actor.position;
                // Squared distance is taken before y is zeroed, so the radius test uses full 3D
                // distance while the heading uses only the horizontal part.
                float distance = Vector3.SqrMagnitude(dir);
                dir.y = 0;
                // For example, radius 5 and squared distance 30 gives 30 > 25, so the indicator is
                // shown; at 20 it is hidden.
                if (distance > _currentObjective.capsRadius[id] * _currentObjective.capsRadius[id])
                {
                    Quaternion angle = Quaternion.LookRotation(dir.normalized);
                    _currentCapsInstances[i].SetActive(true);
                    dir.Normalize();
                    // The world yaw is negated and applied about Vector3.forward so the indicator
                    // spins within the UI plane.
                    _currentCapsTransform[i].localRotation = Quaternion.AngleAxis(-angle.eulerAngles.y, Vector3.forward);
                }
                else
                {
                    _currentCapsInstances[i].SetActive(false);
                }

            }
        }
        

    }
}
