/*
 * Shows a scrollable map panel that the player drags vertically. When the application enters the
 * map or map-preview state, the panel loads that map's sprite and border colours. It then places a
 * marker icon for each visible challenge, panorama point, hidden collectible group, stamp quest,
 * exit, custom place and spawn point, and finally scrolls to the player cursor. Initialize gathers
 * the models and registers a screen-sized input zone whose press and move events drive the
 * dragging. ToggleMap, bound to application state changes, either builds the markers or returns
 * them to the asset pool and hides the panel. Pooled icons are tracked per marker key so they can
 * be released, while cloned markers are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using Ownion.Mediator;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.View;
using Prisaro.Asset;
using Prisaro.Event;
using Avocadow.Collections;
using QuestTool.Map;
using QuestTool.Scenaries;
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.View.Map;
using UIManager.InputSystem;
using UIManager.Shape;
using Avocadow;
using ExtensionMethods;
using UnityEngine.UI;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using QuestTool.Type;
using QuestTool.Quest.PersonalityStamp;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    /// <summary>
    /// Initialize runs first and may suspend on waited models; ModelsReady runs once they are all
    /// shared.
    /// </summary>
    public class MapMediator : AbstractMediator
    {
        /// <summary>
        /// Shown while markers are on screen and hidden again when ToggleMap leaves the map states.
        /// </summary>
        public GameObject background;
        /// <summary>
        /// Distance along a marker's forward axis used to compute its teleport point. With a
        /// position of (0,0,0) and an identity rotation, the point is (0,0,10) and the teleport
        /// rotation faces back toward -Z, at the marker.
        /// </summary>
        public static readonly float TELEPORT_OFFSET = 10f;
        /// <summary>
        /// Same role as TELEPORT_OFFSET, but used only for exit markers.
        /// </summary>
        public static readonly float EXIT_TELEPORT_OFFSET = 15f;
        public GameObject map;
        public GameObject playerCursor;
        public Image topBorder;
        public Image rightBorder;
        public Image leftBorder;
        /// <summary>
        /// While dragging, the centre of this rect must stay inside the map's bounds. In
        /// FocusOnPlayerPosition its anchored y adds to the visible height.
        /// </summary>
        public RectTransform limitPoint;
        [Space]
        public ActivityTranslations activityTranslations;
        public BuyingConfirmationTranslations buyingConfirmationTranslations;

        /// <summary>
        /// Fetched only when the map scene id is below 10; it supplies the stamp quests and the
        /// active main quest marker.
        /// </summary>
        private QuestModel _currentMainQuestModel;
        /// <summary>
        /// Quest data for the scene being displayed, which is either the current scene or the
        /// preview scene. It is reassigned each time the map opens.
        /// </summary>
        private QuestModel _questModel;
        /// <summary>
        /// Holds the visibleActivity set that every marker kind is filtered against; it is
        /// reassigned together with _questModel.
        /// </summary>
        private ActivityModel _activityModel;
        private ApplicationModel _applicationModel;
        private MapModel _mapModel;
        private PlayerModel _playerModel;
        /// <summary>
        /// Clones made with Instantiate from MapModel markers. They are destroyed, not returned to
        /// the pool, when the map closes.
        /// </summary>
        private List<GameObject> _markers = new List<GameObject>();
        private RectTransform _playerCursorRectTransform;
        private StateMachineWatcher _watcher;
        private UIModel _uiModel;
        private InputModel _inputModel;
        /// <summary>
        /// Stays -1 until Initialize registers a zone; OnDestroy uses this to decide whether there
        /// are signals to dispose.
        /// </summary>
        private int _inputZoneId = -1;
        /// <summary>
        /// Last touch position. It is set on press and advanced on every move, so each move applies
        /// only the delta since the previous event.
        /// </summary>
        private Vector2 _touchPosition = Vector2.zero;
        private AssetPoolService _assetPool;
        private int _sceneId = -1;
        /// <summary>
        /// Keyed by the marker asset name passed to LoadGameObject. ToggleMap hands each instance
        /// back to DestroyAsset under that same key.
        /// </summary>
        private Dictionary<string, List<GameObject>> _currentIcons = new Dictionary<string, List<GameObject>>();
        private InventoryModel _inventoryModel;
        private HiddenCollectibleModel _hiddenCollectibleModel;

        /// <summary>
        /// This function is called when models are shared with this view, wait when necessary 
        /// For every wait models, the view is still suspended.
        /// </summary>
        public override void Initialize()
        {
            // Without a MapModel, _mapModel stays null, and ModelsReady returns early.
            if (ModelExists<MapModel>())
            {
                _mapModel = WaitModel<MapModel>();
                if (_mapModel.sceneId < 10)
                {
                    // Waits for the QuestModel duplicate keyed by this scene id, not the shared
                    // instance.
                    _currentMainQuestModel = WaitDuplicate<QuestModel>(_mapModel.sceneId);
                }
            }

            _assetPool = GetService<AssetPoolService>();
            _applicationModel = GetModel<ApplicationModel>();
            _playerModel = GetModel<PlayerModel>();
            _uiModel = GetModel<UIModel>();
            _inputModel = GetModel<InputModel>();
            _hiddenCollectibleModel = GetModel<HiddenCollectibleModel>();
            // Waited, unlike most models here, because DisplayMap resolves challenge reward items
            // through it.
            _inventoryModel = WaitModel<InventoryModel>();
            _playerCursorRectTransform = playerCursor.GetComponent<RectTransform>();
            // Bound before the explicit ToggleMap call below, so later state changes reach the
            // same handler.
            _applicationModel.applicationStateChanged.Bind(ToggleMap);
            _inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
            _inputModel.RegisterInputZone(InputZoneEnum.MAP, _inputZoneId);
            // The zone is registered with a shape sized to the screen, then disabled at once.
            // Dragging only works after ToggleMap enables it for a map state.
            InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(100, 100, Screen.width, Screen.height), 0, true, 0);
            InputEngine.instance.DisableInputZone(_inputZoneId);
            InputZone zone = InputEngine.instance.GetInputZone(_inputZoneId);

            // Press records the starting point that move deltas are measured from.
            zone.inputPressed.Bind(InputPressedHandler);
            zone.inputMoved.Bind(InputMovedHandler);
            // Applies the application state as it stands at initialisation.
            ToggleMap(_applicationModel.applicationState);
        }

        /// <summary>
        /// This function is called once after all wanted models are shared
        /// </summary>
        public override void ModelsReady()
        {
            // Nothing can be placed without the map graph; in that case _sceneId stays -1.
            if (_mapModel == null || _mapModel.mapGraph == null)
            {
                return;
            }
            _sceneId = _mapModel.sceneId;
            // Resets the map preview to the scene the player is in.
            Dispatcher.Dispatch(new MVCEvent<int>(MapEvent.UPDATE_MAP_PREVIEW, _sceneId));
            GraphNode<WorldMap> worldMap = _mapModel.GetMapGraphNodeFromSceneId(_sceneId);

            LoadMapBackground(worldMap);
        }

        private void LoadMapBackground(GraphNode<WorldMap> worldMap)
        {
            // Resources.Load returns null for a path that does not resolve, and the "as Sprite"
            // cast also yields null for a non-sprite asset; either way the image gets a null
            // sprite.
            map.GetComponent<Image>().sprite = Resources.Load(worldMap.Content.mapPrefab, typeof(Sprite)) as Sprite;
            topBorder.color = worldMap.Content.topMapColor;
            leftBorder.color = worldMap.Content.leftMapColor;
            rightBorder.color = worldMap.Content.rightMapColor;
        }

        /// <summary>
        /// Moves the map only vertically; the horizontal part of the drag is ignored.
        /// </summary>
        private void InputMovedHandler(Vector2 newTouchPosition)
        {
            RectTransform rectTransform = map.GetComponent<RectTransform>();
            Vector2 anchoredPosition = rectTransform.anchoredPosition;
            // Example: a press at y=300 followed by a move to y=320 gives an offset of 20, so the
            // map rises by 20.
            Vector2 offset = (newTouchPosition - _touchPosition);

            anchoredPosition.y += offset.y;
            // The move is applied before the bounds are measured, so the containment test below
            // checks the new position.
            rectTransform.anchoredPosition = anchoredPosition;
            Bounds boundRect = RectTransformUtility.CalculateRelativeRectTransformBounds(rectTransform.parent, rectTransform);
            Bounds boundPoint = RectTransformUtility.CalculateRelativeRectTransformBounds(rectTransform.parent, limitPoint);

            // The map may not be pushed above an anchored y of 0 (-0 equals 0 for floats).
            if (anchoredPosition.y > -0)
            {
                anchoredPosition.y = -0;
            }
            else if (!boundRect.Contains(boundPoint.center))
            {
                // If the limit point's centre falls outside the moved map, the step is undone.
                anchoredPosition.y = anchoredPosition.y - offset.y;
            }
            rectTransform.anchoredPosition = anchoredPosition;
            // Updated even when a step is rejected, so the next delta starts from the latest touch
            // rather than piling up.
            _touchPosition = newTouchPosition;
        }

        /// <summary>
        /// The parameter is the pressed screen position, despite its name.
        /// </summary>
        private void InputPressedHandler(Vector2 offset)
        {
            _touchPosition = offset;
        }

        public void ToggleMap(ApplicationState state)
        {
            // Both map states enable dragging. MAP shows the current scene, while VISIT_MAP shows
            // _mapModel.previewSceneId.
            if (state == ApplicationState.MAP || state == ApplicationState.VISIT_MAP)
            {
                InputEngine.instance.EnableInputZone(_inputZoneId);
                if (state == ApplicationState.MAP)
                {
                    _activityModel = GetDuplicate<ActivityModel>(_mapModel.sceneId);
                    _questModel = GetDuplicate<QuestModel>(_mapModel.sceneId);
                    DisplayMap(_mapModel.GetMapGraphNodeFromSceneId(_mapModel.sceneId));
                }
                else
                {
                    _activityModel = GetDuplicate<ActivityModel>(_mapModel.previewSceneId);
                    _questModel = GetDuplicate<QuestModel>(_mapModel.previewSceneId);
                    // The preview scene's activity data is not loaded yet. The handler is bound
                    // first, then parse and synchronize events are dispatched for that scene, and
                    // drawing waits for READY.
                    if (_activityModel.state == Ownion.Model.ModelState.NOT_READY)
                    {
                        _activityModel.stateChanged.Bind(ActivityModelStateChangedHandler);
                        Dispatcher.Dispatch(new QuestEvent(QuestEvent.PARSE_QUEST_DATA, (MapEnum)_mapModel.previewSceneId));
                        Dispatcher.Dispatch(new QuestEvent(QuestEvent.SYNCHRONIZE_QUEST_DATA, (MapEnum)_mapModel.previewSceneId));
                    }
                    else
                    {
                        DisplayMap(_mapModel.GetMapGraphNodeFromSceneId(_mapModel.previewSceneId));
                    }
                }
            }
            else
            {
                InputEngine.instance.DisableInputZone(_inputZoneId);
                // Leaving the map states returns every pooled icon under the key it was loaded
                // with. The cloned markers are then destroyed and both collections cleared, so the
                // next DisplayMap starts empty.
                foreach (string str in _currentIcons.Keys)
                {
                    for (int i = 0; i < _currentIcons[str].Count; i++)
                    {
                        _assetPool.DestroyAsset(str, _currentIcons[str][i], false);
                    }
                }
                for (int i = 0; i < _markers.Count; i++)
                {
                    Destroy(_markers[i]);
                }
                _currentIcons.Clear();
                _markers.Clear();
                background.SetActive(false);
                // Points the preview back at the player's current scene.
                if (_mapModel != null) Dispatcher.Dispatch(new MVCEvent<int>(MapEvent.UPDATE_MAP_PREVIEW, _mapModel.sceneId));
            }
        }

        private void ActivityModelStateChangedHandler(Ownion.Model.ModelState state)
        {
            if (state == Ownion.Model.ModelState.READY)
            {
                // Unbinding before drawing means a single READY produces a single DisplayMap;
                // other states are ignored.
                _activityModel.stateChanged.Unbind(ActivityModelStateChangedHandler);
                DisplayMap(_mapModel.GetMapGraphNodeFromSceneId(_mapModel.previewSceneId));
            }
        }

        /// <summary>
        /// Each marker kind follows the same steps: check visibility, load from the pool, track it
        /// under its key, scale, position, parent it to the map and wire its button to a
        /// MarkerButtonMediator.
        /// </summary>
        private void DisplayMap(GraphNode<WorldMap> currentMap)
        {
            background.SetActive(true);
            LoadMapBackground(currentMap);
            float width = map.GetComponent<RectTransform>().rect.width;
            // The Vector2 returned by XZ() is multiplied by width / size to get map coordinates.
            // Example: with a width of 1024 and a size of 512 the factor is 2, so (100, 200) lands
            // at (200, 400).
            float size = _mapModel.terrain.terrainData.heightmapWidth;
            foreach (AbstractChallenge current in _questModel.challenges)
            {
                // The visibility key is the uid plus the challenge offset; every other kind adds
                // its own offset or formula.
                if (_activityModel.visibleActivity.Contains(current.uid + ActivityVisibilityOffsetEnum.CHALLENGE))
                {
                    GameObject obj = _assetPool.LoadGameObject(current.marker);
                    ChallengeMapIconView component = obj.GetComponent<ChallengeMapIconView>();
                    RectTransform rectTransform = obj.GetComponent<RectTransform>();
                    MarkerButtonMediator mediator = obj.GetComponent<MarkerButtonMediator>();

                    // A pooled object may already carry a mediator from an earlier use, so only a
                    // newly added one gets the translation assets.
                    if (mediator == null)
                    {
                        mediator = obj.AddComponent<MarkerButtonMediator>();
                        mediator.activityTranslations = activityTranslations;
                        mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;
                    }
                    Vector3 tpOffset = current.position + current.rotation * Vector3.forward * TELEPORT_OFFSET;
                    Quaternion tpRotation = Quaternion.LookRotation(Vector3.Normalize(current.position - tpOffset));

                    // Fills missing reward items from their ids, changing the challenge itself so
                    // later displays skip the lookup. Ids of 0 or below leave the entry null.
                    for (int i = 0; i < current.itemRewards.Count; i++)
                    {
                        if (current.itemRewards[i] == null)
                        {
                            if (current.itemsIdRewards[i] > 0)
                            {
                                current.itemRewards[i] = _inventoryModel.GetItemById((uint)current.itemsIdRewards[i]);
                            }
                        }
                    }

                    // Creates the list the first time a marker key is seen; later icons with the
                    // same key share it.
                    if (!_currentIcons.ContainsKey(current.marker))
                    {
                        _currentIcons[current.marker] = new List<GameObject>();
                    }
                    _currentIcons[current.marker].Add(obj);

                    rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                    rectTransform.anchoredPosition = current.position.XZ() * (width / size);
                    // Passing false keeps the local scale and anchored position just set, relative
                    // to the map. Being the first sibling makes the icon draw beneath later
                    // siblings such as the player cursor.
                    obj.transform.SetParent(map.transform, false);
                    obj.transform.SetAsFirstSibling();
                    component.button.enabled = true;
                    // Pooled buttons can keep runtime listeners from a previous display. Clearing
                    // them first means a click calls Activate only once.
                    component.button.onClick.RemoveAllListeners();
                    component.button.onClick.AddListener(mediator.Activate);

                    mediator.SetRelatedQuest(current, (MapEnum)currentMap.Content.id,current.position, tpOffset, tpRotation,current.requirePSMask);
                    component.ActiveMapMode();
                    component.SetData(current);
                }
            }
            foreach (PanoramaPoint current in _questModel.panoramaPoints)
            {
                // The uid is cast to int before the panorama offset is added.
                if (_activityModel.visibleActivity.Contains((int)current.uid + ActivityVisibilityOffsetEnum.PANORAMA_POINT))
                {
                    GameObject obj = _assetPool.LoadGameObject(current.marker);
                    PanoramaIconView component = obj.GetComponent<PanoramaIconView>();
                    RectTransform rectTransform = obj.GetComponent<RectTransform>();
                    MarkerButtonMediator mediator = obj.GetComponent<MarkerButtonMediator>();

                    if (mediator == null)
                    {
                        mediator = obj.AddComponent<MarkerButtonMediator>();
                        mediator.activityTranslations = activityTranslations;
                        mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;
                    }
                    Vector3 tpOffset = current.position + current.rotation * Vector3.forward * TELEPORT_OFFSET;
                    Quaternion tpRotation = Quaternion.LookRotation(Vector3.Normalize(current.position - tpOffset));

                    if (!_currentIcons.ContainsKey(current.marker))
                    {
                        _currentIcons[current.marker] = new List<GameObject>();
                    }
                    _currentIcons[current.marker].Add(obj);

                    rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                    rectTransform.anchoredPosition = current.position.XZ() * (width / size);
                    obj.transform.SetParent(map.transform, false);
                    obj.transform.SetAsFirstSibling();
                    component.button.enabled = true;
                    component.button.onClick.RemoveAllListeners();
                    component.button.onClick.AddListener(mediator.Activate);
                    // Panorama markers go through SetCustomPlace with the point's stamp mask, not
                    // through SetRelatedQuest.
                    mediator.SetCustomPlace(CustomPlaceEnum.PANORAMA, current.position, (MapEnum)currentMap.Content.id, current.position, tpOffset, tpRotation, current.stampMask);
                    component.ActiveMapMode();
                }
            }

            List<HiddenCollectible> hiddenCollectibles = _hiddenCollectibleModel.GetAllHiddenCollectible(currentMap.Content.id);

            for (int i = 0; i < hiddenCollectibles.Count; i++)
            {
                HiddenCollectible current = hiddenCollectibles[i];

                // Hidden groups appear only while they have grabs left and their group is visible.
                // They get no button or mediator and are placed at their computed centre.
                if (current.NumGrabLeft() > 0 && _activityModel.visibleActivity.Contains(current.groupId + ActivityVisibilityOffsetEnum.HIDDEN))
                {
                    GameObject obj = _assetPool.LoadGameObject(current.marker);
                    HiddenIconView component = obj.GetComponent<HiddenIconView>();
                    RectTransform rectTransform = obj.GetComponent<RectTransform>();

                    if (!_currentIcons.ContainsKey(current.marker))
                    {
                        _currentIcons[current.marker] = new List<GameObject>();
                    }
                    _currentIcons[current.marker].Add(obj);

                    rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                    rectTransform.anchoredPosition = current.ComputeCenter().XZ() * (width / size);
                    obj.transform.SetParent(map.transform, false);
                    obj.transform.SetAsFirstSibling();
                    component.ActiveMapMode();
                }
            }

            // Stamp quests come from the main quest model and are filtered to the displayed map
            // id.
            foreach (PersonalityStampQuest current in _currentMainQuestModel.stampQuests)
            {
                if (current.mapId == currentMap.Content.id && _activityModel.visibleActivity.Contains(current.uid + ActivityVisibilityOffsetEnum.PERSONNALITY_STAMP))
                {
                    GameObject obj = _assetPool.LoadGameObject(current.marker);
                    TrainerIconView component = obj.GetComponent<TrainerIconView>();
                    RectTransform rectTransform = obj.GetComponent<RectTransform>();
                    MarkerButtonMediator mediator = obj.GetComponent<MarkerButtonMediator>();

                    if (mediator == null)
                    {
                        mediator = obj.AddComponent<MarkerButtonMediator>();
                        mediator.activityTranslations = activityTranslations;
                        mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;
                    }
                    Vector3 tpOffset = current.position + current.rotation * Vector3.forward * TELEPORT_OFFSET;
                    Quaternion tpRotation = Quaternion.LookRotation(Vector3.Normalize(current.position - tpOffset));

                    if (!_currentIcons.ContainsKey(current.marker))
                    {
                        _currentIcons[current.marker] = new List<GameObject>();
                    }
                    _currentIcons[current.marker].Add(obj);

                    rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                    rectTransform.anchoredPosition = current.position.XZ() * (width / size);
                    obj.transform.SetParent(map.transform, false);
                    obj.transform.SetAsFirstSibling();
                    component.button.enabled = true;
                    component.button.onClick.RemoveAllListeners();
                    component.button.onClick.AddListener(mediator.Activate);
                    
                    mediator.SetRelatedQuest(current, (MapEnum)currentMap.Content.id,current.position, tpOffset, tpRotation,current.requirePSMask);
                    component.SetData(current);
                    component.ActiveMapMode();
                }
            }

            foreach (Access current in currentMap.Content.access)
            {
                // Exit key example: an exit from map 3 to map 5 checks EXIT + 3*10 + 5, which is
                // EXIT + 35.
                if (current.type == AccessType.EXIT && _activityModel.visibleActivity.Contains(ActivityVisibilityOffsetEnum.EXIT + currentMap.Content.id*10 + current.map))
                {
                    GameObject obj = _assetPool.LoadGameObject(current.marker);
                    ExitIconView component = obj.GetComponent<ExitIconView>();
                    RectTransform rectTransform = obj.GetComponent<RectTransform>();
                    MarkerButtonMediator mediator = obj.GetComponent<MarkerButtonMediator>();

                    if (mediator == null)
                    {
                        mediator = obj.AddComponent<MarkerButtonMediator>();
                        mediator.activityTranslations = activityTranslations;
                        mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;
                    }
                    Vector3 tpOffset = current.position + current.rotation * Vector3.forward * EXIT_TELEPORT_OFFSET;
                    Quaternion tpRotation = Quaternion.LookRotation(Vector3.Normalize(current.position - tpOffset));

                    if (!_currentIcons.ContainsKey(current.marker))
                    {
                        _currentIcons[current.marker] = new List<GameObject>();
                    }
                    _currentIcons[current.marker].Add(obj);
                    rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                    rectTransform.anchoredPosition = current.position.XZ() * (width / size);
                    obj.transform.SetParent(map.transform, false);
                    obj.transform.SetAsFirstSibling();
                    component.button.enabled = true;
                    component.button.onClick.RemoveAllListeners();
                    component.button.onClick.AddListener(mediator.Activate);
                    // The target map id is passed as the CustomPlaceEnum, with a mask of 0.
                    mediator.SetCustomPlace((CustomPlaceEnum)current.map, current.position, (MapEnum)currentMap.Content.id, current.position, tpOffset, tpRotation,0);
                    component.ActiveMapMode();
                }
            }

            foreach (CustomPlace current in currentMap.Content.customPlaces)
            {
                // Custom place key example: place 7 on map 2 checks CUSTOM_PLACE + 2*1000 + 7,
                // which is CUSTOM_PLACE + 2007.
                if (_activityModel.visibleActivity.Contains(ActivityVisibilityOffsetEnum.CUSTOM_PLACE + currentMap.Content.id * 1000 + current.placeId))
                {
                    GameObject obj = _assetPool.LoadGameObject(current.marker);
                    CustomPlaceIconView component = obj.GetComponent<CustomPlaceIconView>();
                    RectTransform rectTransform = obj.GetComponent<RectTransform>();
                    MarkerButtonMediator mediator = obj.GetComponent<MarkerButtonMediator>();

                    if (mediator == null)
                    {
                        mediator = obj.AddComponent<MarkerButtonMediator>();
                        mediator.activityTranslations = activityTranslations;
                        mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;
                    }
                    // Here the rotation is an Euler vector converted with Quaternion.Euler,
                    // whereas the other kinds multiply by their rotation directly.
                    Vector3 tpOffset = current.position + Quaternion.Euler(current.rotation) * Vector3.forward * TELEPORT_OFFSET;
                    Quaternion tpRotation = Quaternion.LookRotation(Vector3.Normalize(current.position - tpOffset));

                    if (!_currentIcons.ContainsKey(current.marker))
                    {
                        _currentIcons[current.marker] = new List<GameObject>();
                    }

                    _currentIcons[current.marker].Add(obj);
                    rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                    rectTransform.anchoredPosition = current.position.XZ() * (width / size);
                    obj.transform.SetParent(map.transform, false);
                    obj.transform.SetAsFirstSibling();
                    component.button.enabled = true;
                    component.button.onClick.RemoveAllListeners();
                    component.button.onClick.AddListener(mediator.Activate);
                    mediator.SetCustomPlace((CustomPlaceEnum)current.placeId, current.position, (MapEnum)currentMap.Content.id, current.position, tpOffset, tpRotation,0);
                    component.ActiveMapMode();
                }
            }
            // The spawn point is shown only when the map enables spawning and PADDOCK plus the map
            // id is visible. This block always adds a new MarkerButtonMediator rather than reusing
            // one.
            if (currentMap.Content.enableSpawn && _activityModel.visibleActivity.Contains(ActivityVisibilityOffsetEnum.PADDOCK + currentMap.Content.id))
            {
                GameObject obj = _assetPool.LoadGameObject(currentMap.Content.spawnMarker);
                CustomPlaceIconView component = obj.GetComponent<CustomPlaceIconView>();
                RectTransform rectTransform = obj.GetComponent<RectTransform>();
                MarkerButtonMediator mediator = obj.AddComponent<MarkerButtonMediator>();

                mediator.activityTranslations = activityTranslations;
                mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;
                Vector3 tpOffset = currentMap.Content.spawnPosition + currentMap.Content.spawnRotation * Vector3.forward * TELEPORT_OFFSET;
                Quaternion tpRotation = Quaternion.LookRotation(Vector3.Normalize(currentMap.Content.spawnPosition - tpOffset));

                if (!_currentIcons.ContainsKey(currentMap.Content.spawnMarker))
                {
                    _currentIcons[currentMap.Content.spawnMarker] = new List<GameObject>();
                }
                _currentIcons[currentMap.Content.spawnMarker].Add(obj);

                rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                rectTransform.anchoredPosition = currentMap.Content.spawnPosition.XZ() * (width / size);
                obj.transform.SetParent(map.transform, false);
                obj.transform.SetAsFirstSibling();
                component.button.onClick.RemoveAllListeners();
                component.button.onClick.AddListener(mediator.Activate);
                mediator.SetCustomPlace(CustomPlaceEnum.PADDOCK, currentMap.Content.spawnPosition, (MapEnum)currentMap.Content.id, currentMap.Content.spawnPosition, tpOffset, tpRotation,0);
                component.ActiveMapMode();
            }
            // Marker clones from MapModel are added only when the displayed map is the player's
            // own scene. In a preview of another map, the active main quest marker is shown
            // instead.
            if (currentMap.Content.id == _mapModel.sceneId)
            {
                foreach (int iconId in _mapModel.markerIdToMarkerType.Keys)
                {
                    // Only quest-assistance and story markers are copied; other types in the
                    // dictionary are skipped.
                    if (_mapModel.markerIdToMarkerType[iconId] == IconViewEnum.QUEST_ASSISTANCE || _mapModel.markerIdToMarkerType[iconId] == IconViewEnum.STORY)
                    {
                        if (_mapModel.markerIdToMarker.ContainsKey(iconId))
                        {
                            GameObject obj = GameObject.Instantiate(_mapModel.markerIdToMarker[iconId]);
                            RectTransform rectTransform = obj.GetComponent<RectTransform>();

                            // These clones get a scale of 2 and are made the last sibling, so they
                            // draw above the pooled icons. _markers tracks them so ToggleMap
                            // destroys them.
                            rectTransform.localScale = new Vector3(2f, 2f, 2f);
                            rectTransform.anchoredPosition = _mapModel.markerIdToWorldPosition[iconId].XZ() * (width / size);
                            obj.transform.SetParent(map.transform, false);
                            obj.transform.SetAsLastSibling();
                            _markers.Add(obj);
                        }
                    }
                }
            }
            else
            {
                // The main quest marker appears only if that quest is active on this map, in the
                // WAITING state, and has a non-empty marker.
                if (_currentMainQuestModel.mainQuestActive != null && _currentMainQuestModel.mainQuestActive.mapId == currentMap.Content.id
                    && _currentMainQuestModel.mainQuestActive.state == QuestTool.Enum.QuestState.WAITING
                    && _currentMainQuestModel.mainQuestActive.marker != string.Empty)
                {
                    GameObject obj = _assetPool.LoadGameObject(_currentMainQuestModel.mainQuestActive.marker);
                    RectTransform rectTransform = obj.GetComponent<RectTransform>();

                    if (!_currentIcons.ContainsKey(_currentMainQuestModel.mainQuestActive.marker))
                    {
                        _currentIcons[_currentMainQuestModel.mainQuestActive.marker] = new List<GameObject>();
                    }
                    _currentIcons[_currentMainQuestModel.mainQuestActive.marker].Add(obj);
                    rectTransform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
                    rectTransform.anchoredPosition = _currentMainQuestModel.mainQuestActive.position.XZ() * (width / size);
                    obj.transform.SetParent(map.transform, false);
                    obj.transform.SetAsLastSibling();
                }
            }

            // The cursor is visible only in MAP state on the player's own scene, but it is still
            // positioned, because FocusOnPlayerPosition scrolls to it either way.
            playerCursor.gameObject.SetActive(_applicationModel.applicationState == ApplicationState.MAP && currentMap.Content.id == _mapModel.sceneId);
            _playerCursorRectTransform.anchoredPosition = _playerModel.locomotionModule.Actor.transform.position.XZ() * (width / size);
            // The yaw is negated because a positive rotation about the UI Z axis turns
            // counter-clockwise. A yaw of 90 gives a Z rotation of -90.
            _playerCursorRectTransform.localRotation = Quaternion.AngleAxis(-_playerModel.rotation.eulerAngles.y, new Vector3(0, 0, 1));
            // Putting the cursor last draws it above every marker.
            _playerCursorRectTransform.SetAsLastSibling();
            FocusOnPlayerPosition();
        }

        private void FocusOnPlayerPosition()
        {
            // rect and mapRect are the same component.
            RectTransform rect = map.GetComponent<RectTransform>();
            RectTransform mapRect = map.GetComponent<RectTransform>();
            // limit is this panel's height plus the limit point's anchored y. Example: 800 +
            // (-100) = 700.
            float limit = GetComponent<RectTransform>().rect.height + limitPoint.anchoredPosition.y;
            // Scrolls so the cursor sits mid-view. Example: with a map height of 2000, a limit of
            // 700 and a cursor y of 600, the target is -(600 + 1000 - 350) = -1250.
            Vector2 anchoredPosition = new Vector2(rect.anchoredPosition.x, -1 * (_playerCursorRectTransform.anchoredPosition.y + mapRect.rect.height / 2 - limit / 2));

            if (anchoredPosition.y > -0)
            {
                anchoredPosition.Set(anchoredPosition.x, 0);
            }

            // The y is clamped to the range -mapHeight + limit to 0. Example: a cursor y of 900
            // gives -1550, which is clamped to -2000 + 700 = -1300.
            if (anchoredPosition.y < -mapRect.rect.height + limit)
            {
                anchoredPosition.Set(anchoredPosition.x, -mapRect.rect.height + limit);
            }
            rect.anchoredPosition = anchoredPosition;
        }

        public void DisplayWorldMap()
        {
            // The watcher on the menu-to-menu transition is fetched lazily and then reused.
            if (_watcher == null)
            {
                _watcher = _uiModel.animatedUICollection[AnimatedUIEnum.TRANSITION_MENU_TO_MENU].GetBehaviour<StateMachineWatcher>();
            }

            // Binds and plays the transition only if the handler is not already bound, so repeated
            // calls during a running transition do not replay it.
            if (!_watcher.stateExit.HasCallback(ExitTransitionInHandler))
            {
                _watcher.stateExit.Bind(ExitTransitionInHandler);
                Dispatcher.Dispatch(new UIEvent(UIEvent.PLAY_ANIMATED_UI, AnimatedUIEnum.TRANSITION_MENU_TO_MENU));
            }
        }

        private void ExitTransitionInHandler(AnimatorStateInfo info)
        {
            // Any state exit reaches this handler; only the exit from TransitionIn, while still
            // bound, unbinds it and switches to WORLD_MAP.
            if (info.IsName("Base Layer.TransitionIn") && _watcher.stateExit.HasCallback(ExitTransitionInHandler))
            {
                _watcher.stateExit.Unbind(ExitTransitionInHandler);
                Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.WORLD_MAP));
            }
        }

        protected override void OnDestroy () 
        {
            // The signals are disposed only if a zone was registered. That includes inputReleased,
            // which this class never binds.
            if(_inputZoneId != -1) {
                InputZone zone = InputEngine.instance.GetInputZone(_inputZoneId);
                if(zone != null) {
                    zone.inputMoved.Dispose();
                    zone.inputPressed.Dispose();
                    zone.inputReleased.Dispose();
                }
            }
        }
    }
}
