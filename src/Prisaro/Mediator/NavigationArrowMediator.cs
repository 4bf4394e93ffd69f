/*
 * Draws a 3D arrow pointing toward the current navigation objective. It builds its own
 * model-view-projection matrix and pushes it into the renderer's shared material. Initialize hides
 * the renderer and builds a fixed perspective. ModelsReady subscribes to application state,
 * objective and visibility mask changes, and all of these feed ObjectiveChangedHandler. That
 * handler shows the arrow only in game and only when both masks share value 1 or 4. ActiveArrow
 * then binds one of two updates: UpdateArrow aims at the first destination, and UpdateSmartArrow
 * aims along smartPath. CheckFadeDistance hides the arrow near the destination when the objective
 * sets a fade distance.
 */
using Prisaro.Helper.Rendering;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type.Enum;
using Ownion.Mediator;
using UnityEngine;

namespace Prisaro.Mediator
{
    [AddComponentMenu("Scripts/Prisaro/Mediator/Map/NavigationArrowMediator")]
    [RequireComponent(typeof(Renderer))]
    public class NavigationArrowMediator : AbstractMediator
    {
        /// <summary>
        /// Virtual camera used only for the arrow: 60 degree field of view, clipping from 1 to 50
        /// units.
        /// </summary>
        private static readonly float NAVIGATION_ARROW_VIRTUAL_CAMERA_FOV = 60f;
        private static readonly float NAVIGATION_ARROW_VIRTUAL_CAMERA_NEAR = 1.0f;
        private static readonly float NAVIGATION_ARROW_VIRTUAL_CAMERA_FAR = 50f;

        private UpdateService _updateService = null;
        private ApplicationModel _applicationModel = null;
        private CameraModel _cameraModel = null;
        private NavigationModel _navigationModel = null;
        private PlayerModel _playerModel = null;
        private Objective _currentObjective = null;

        private Renderer _renderer = null;

        /// <summary>
        /// _offset and _pitch are applied in UpdateMVPMatrix as an extra transform on top of the
        /// arrow's own.
        /// </summary>
        [SerializeField]
        private Vector3 _offset = Vector3.zero;

        [SerializeField]
        private float _pitch = -60f;

        private Camera _mainCamera = null;

        private Quaternion _currentDirection = Quaternion.identity;
        private Matrix4x4 _dxProj = Matrix4x4.identity;
        private bool _isActive = false;

        /// <summary>
        /// Lookahead radius for UpdateSmartArrow; it is separate from the objective's own
        /// fadeDistance used by CheckFadeDistance.
        /// </summary>
        public float fadeDistance = 15.0f;

        public override void Initialize()
        {
            _renderer = GetComponent<Renderer>();
            // Stays hidden until ActiveArrow(true) enables it.
            _renderer.enabled = false;

            _updateService = GetService<UpdateService>();
            _applicationModel = GetModel<ApplicationModel>();
            _playerModel = WaitModel<PlayerModel>();
            _cameraModel = WaitModel<CameraModel>();

            // NavigationModel is optional; without it ModelsReady binds no objective signals and
            // the arrow never shows.
            if(ModelExists<NavigationModel>())
            {
                _navigationModel = GetModel<NavigationModel>();
            }

            InitializeProjectionMatrix();
        }

        private void InitializeProjectionMatrix()
        {
            // The aspect ratio is read once from the screen size here.
            _dxProj = Matrix4x4.Perspective(NAVIGATION_ARROW_VIRTUAL_CAMERA_FOV, (float)Screen.width / Screen.height, NAVIGATION_ARROW_VIRTUAL_CAMERA_NEAR, NAVIGATION_ARROW_VIRTUAL_CAMERA_FAR);
        }

        public override void ModelsReady()
        {
            _applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
            _mainCamera = _cameraModel.GetCamera(UniqueCameraId.MAIN);

            if (_navigationModel != null)
            {
                _navigationModel.objectiveChanged.Bind(ObjectiveChangedHandler);
                _navigationModel.visibilityMaskChanged.Bind(ObjectiveMaskChangedHandler);
                // Applies the current objective immediately instead of waiting for its next
                // change.
                ObjectiveChangedHandler(_navigationModel.CurrentObjective());
            }
        }

        /// <summary>
        /// Both branches call the same handler, so the only case skipped is entering IN_GAME while
        /// the arrow is already active.
        /// </summary>
        private void ApplicationStateChangedHandler(ApplicationState state)
        {
            if(!_isActive && state == ApplicationState.IN_GAME)
            {
                ObjectiveChangedHandler(_currentObjective);
            }

            else if(state != ApplicationState.IN_GAME)
            {
                ObjectiveChangedHandler(_currentObjective);
            }
        }

        private void ObjectiveMaskChangedHandler(int mask)
        {
            ObjectiveChangedHandler(_currentObjective);
        }

        /// <summary>
        /// Only rebinds the changed callback when the objective differs, but visibility is
        /// recomputed on every call, so mask and state changes can reuse this path.
        /// </summary>
        private void ObjectiveChangedHandler(Objective objective)
        {
            if (_currentObjective != objective)
            {
                if (_currentObjective != null && _currentObjective.changed.HasCallback(this.CurrentObjectiveChangedHandler))
                {
                    _currentObjective.changed.Unbind(this.CurrentObjectiveChangedHandler);
                }
                _currentObjective = objective;
                if (_currentObjective != null && !_currentObjective.changed.HasCallback(CurrentObjectiveChangedHandler))
                {
                    _currentObjective.changed.Bind(CurrentObjectiveChangedHandler);
                }
            }

            // For example, a model mask of 4 and an objective mask of 6 give 4 & 6 & 5 = 4, so the
            // arrow shows; an objective mask of 2 gives 0, so it hides.
            if (objective != null && (_navigationModel.feedbackVisibilityMask & objective.mask & 5) != 0 && _applicationModel.applicationState == ApplicationState.IN_GAME)
            {
                // A fadeDistance of 0 means no proximity check, so CheckFadeDistance stays
                // unbound.
                if (_updateService.updated.HasCallback(this.CheckFadeDistance) && _currentObjective.fadeDistance == 0f)
                {
                    _updateService.updated.Unbind(this.CheckFadeDistance);
                }
                else if (!_updateService.updated.HasCallback(this.CheckFadeDistance) && _currentObjective.fadeDistance != 0f)
                {
                    _updateService.updated.Bind(this.CheckFadeDistance);
                }
                ActiveArrow(true);
            }
            else
            {
                if (_updateService.updated.HasCallback(this.CheckFadeDistance))
                {
                    _updateService.updated.Unbind(this.CheckFadeDistance);
                }
                ActiveArrow(false);
            }
        }

        private void CurrentObjectiveChangedHandler(Objective objective)
        {
            ObjectiveChangedHandler(objective);
        }

        /// <summary>
        /// For example, with fadeDistance 10 and the player 8 units from the first destination, 64
        /// &lt; 100 hides the arrow. This calls ActiveArrow every tick, which rebinds the arrow
        /// updates if needed.
        /// </summary>
        public void CheckFadeDistance(float deltaTime)
        {
            if (_currentObjective.destinations.Count == 0)
            {
                return;
            }

            if (Vector3.SqrMagnitude(_playerModel.agent.actor.position - _currentObjective.destinations[0]) < _currentObjective.fadeDistance * _currentObjective.fadeDistance)
            {
                ActiveArrow(false);
            }
            else
            {
                ActiveArrow(true);
            }
        }

        /// <summary>
        /// Bit 4 of the objective mask selects the smart path, and the other update is unbound so
        /// only one drives the rotation. Each branch ends with an immediate update so the pose is
        /// correct this frame.
        /// </summary>
        public void ActiveArrow(bool active)
        {
            if (active && _currentObjective != null)
            {
                if (_renderer != null)
                {
                    _renderer.enabled = true;
                }
                if ((_currentObjective.mask & 4) != 0)
                {
                    if (_updateService.updated.HasCallback(this.UpdateArrow))
                    {
                        _updateService.updated.Unbind(this.UpdateArrow);
                    }

                    if (!_updateService.updated.HasCallback(UpdateSmartArrow))
                    {
                        _updateService.updated.Bind(UpdateSmartArrow);
                    }
                    UpdateSmartArrow(0f);
                }
                else
                {
                    if (!_updateService.updated.HasCallback(this.UpdateArrow))
                    {
                        _updateService.updated.Bind(this.UpdateArrow);
                    }

                    if (_updateService.updated.HasCallback(UpdateSmartArrow))
                    {
                        _updateService.updated.Unbind(UpdateSmartArrow);
                    }
                    UpdateArrow(0f);
                }
            }
            else
            {
                if (_renderer != null)
                {
                    _renderer.enabled = false;
                }
                if (_updateService.updated.HasCallback(this.UpdateArrow))
                {
                    _updateService.updated.Unbind(this.UpdateArrow);
                }

                if (_updateService.updated.HasCallback(UpdateSmartArrow))
                {
                    _updateService.updated.Unbind(UpdateSmartArrow);
                }
                // Forces false when no objective is set, so _isActive matches the renderer state.
                active = false;
            }
            _isActive = active;
        }

        public void UpdateArrow(float deltaTime)
        {
            if (_currentObjective.destinations.Count == 0)
            {
                return;
            }

            // Only the first destination is used, and nothing happens if the list is empty.
            Vector3 objectivePosition = _currentObjective.destinations[0];
            Vector3 direction = objectivePosition - _playerModel.agent.actor.position;
            // y is zeroed so the arrow turns only in the horizontal plane.
            direction.y = 0;
            direction.Normalize();

            UpdateArrowRotation(direction);
            UpdateArrowColor();
            UpdateMVPMatrix();
        }


        public void UpdateSmartArrow(float deltaTime)
        {
            if (_currentObjective != null && _currentObjective.smartPath.Count == 0)
            {
                return;
            }

            Vector3 objectivePosition = _currentObjective.smartPath[0];
            Vector3 direction = objectivePosition - _playerModel.agent.actor.position;
            direction.y = 0;
            direction.Normalize();

            // Looks ahead while the checked point lies within fadeDistance. It takes the first
            // later point that is more than 4 units away and better aligned with the actor's
            // facing than smartPath[0]. For example, with fadeDistance 15, smartPath[0] 6 units
            // away gives 36 < 225, so [1] is checked. If [1] is 10 units away with dot 0.9 against
            // 0.5, the arrow aims at [1].
            if (_currentObjective.smartPath.Count > 1)
            {
                float currentDistance = Vector3.SqrMagnitude(objectivePosition - _playerModel.agent.actor.position);

                int currentIndex = 0;
                bool candidate = false;

                float prevDot = Vector3.Dot(direction, _playerModel.agent.actor.direction);


                // Pre-increment skips index 0; the loop also stops once a checked point lies
                // beyond fadeDistance, because currentDistance is reassigned inside.
                while (currentDistance < fadeDistance * fadeDistance && ((++currentIndex) < _currentObjective.smartPath.Count && !candidate))
                {
                    Vector3 pathPosition = _currentObjective.smartPath[currentIndex];

                    Vector3 contextDirection = pathPosition - _playerModel.agent.actor.position;
                    contextDirection.y = 0;
                    contextDirection.Normalize();

                    currentDistance = Vector3.SqrMagnitude(pathPosition - _playerModel.agent.actor.position);
                    float currentDot = Vector3.Dot(contextDirection, _playerModel.agent.actor.direction);
                    if (currentDistance > 4f * 4f && currentDot > prevDot)
                    {
                        direction = contextDirection;
                        candidate = true;
                    }
                }
            }

            UpdateArrowRotation(direction);
            UpdateArrowColor();
            UpdateMVPMatrix();
        }

        private void UpdateArrowRotation(Vector3 direction)
        {
            if (direction != Vector3.zero)
            {
                // z is flipped only for a non-zero direction; the camera's yaw is then added and
                // the result is blended 10 percent per call for smoothing.
                direction.z *= -1;
            }
            _currentDirection = Quaternion.LookRotation(direction);
            transform.rotation = Quaternion.Lerp(transform.rotation, _currentDirection * Quaternion.Euler(0f, _mainCamera.transform.rotation.eulerAngles.y, 0f), 0.1f );
        }

        private void UpdateArrowColor()
        {
            // The shader receives the arrow's backward vector.
            _renderer.sharedMaterial.SetVector(ShaderModel.NAVIGATION_ARROW_DIRECTION, -transform.forward);
        }

        private void UpdateMVPMatrix()
        {
            // The final model-view is the offset and pitch matrix times the arrow transform times
            // this scale matrix, converted by DX2OGL and then multiplied by the fixed projection.
            Matrix4x4 scaleMatrix = Matrix4x4.TRS(transform.position, Quaternion.identity, transform.localScale);

            Matrix4x4 horizontalRotationMatrix = Matrix4x4.TRS(_offset, Quaternion.Euler(_pitch, 0f, 0f), Vector3.one) * Matrix4x4.TRS(transform.position, transform.rotation, transform.localScale);

            Matrix4x4 DXVM = horizontalRotationMatrix * scaleMatrix;

            Matrix4x4 oglVM = DX2OGL.DX2OGLModelView(DXVM);
            // sharedMaterial means every renderer using this material receives the same matrix.
            _renderer.sharedMaterial.SetMatrix(ShaderModel.NAVIGATION_ARROW_MVP_MATRIX, _dxProj * oglVM);
        }
    }
}
