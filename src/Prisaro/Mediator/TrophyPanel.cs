/*
 * Shows the player's trophies five per page, with a total score and a full-screen vertical swipe
 * to change pages. Trophy data comes from the trophy model. Metric counts and the player name come
 * from the visited paddock model when one exists, otherwise from the local player's models. After
 * the models are ready, rows are filled for the current page, an input zone is registered and the
 * page count is computed. A swipe changes the page index and fires an animator trigger, and the
 * rows are refilled only when the animator leaves a move state. OnEnable and OnDisable turn the
 * zone on and off, refreshing data whenever the panel reappears.
 */
using AvocadowCore.AI.Core.Msa.Module.Animation;
using Ownion.Mediator;
using Assets.Source.Type;
using UnityEngine;
using UIManager.InputSystem;
using Assets.Source.View.Layout;
using Assets.Source.Type.Enum;
using System.Collections.Generic;
using UnityEngine.UI;
using Prisaro.Model;
using Prisaro.Interface;
using OwnionLang.Type;
using Assets.Source.View;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    public class TrophyPanel : AbstractMediator
    {
        /// <summary>
        /// Placeholder replaced by the trophy value in descriptions and by the current metric count
        /// in metric names.
        /// </summary>
        private readonly string NUMBER_VAR = "{:number}";
        /// <summary>
        /// Placeholder replaced by the trophy's action count, only for JUMPS trophies.
        /// </summary>
        private readonly string JUMP_NUMBER_VAR = "{:jumpNumber}";
        private readonly string PLAYER_NAME_VAR = "{:playerName}";
        /// <summary>
        /// Name of the translation file loaded for trophy titles, descriptions and metric names.
        /// </summary>
        private readonly string TRANSLATE_PATH = "Header";

        private int _fileId;
        private OwnionLang.Model.LangModel _langModel;

        private TrophyModel _trophyModel;

        private IPlayerMetricModel _playerMetricModel;

        private IUserModel _userModel;

        private bool _initialized;

        /// <summary>
        /// Child row views, reused for every page; RefreshTrophies indexes the first five, so at
        /// least five must exist.
        /// </summary>
        private List<TrophyElementView> _trophyParts;

        [SerializeField]
        private Text _totalTrophyText;
        [SerializeField]
        private ToolTipView _trophyToolTipView;

        /// <summary>
        /// Zero-based page index, kept in step with the pagination bullets.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Last valid page index; see ModelsReady.
        /// </summary>
        private int _maxIndex;

        /// <summary>
        /// Minimum vertical drag, in input units, for a release to count as a swipe.
        /// </summary>
        private readonly int SWIPE_THRESHOLD = 50;
        private readonly int TROPHIES_PER_PAGE = 5;

        /// <summary>
        /// Vertical distance of the current drag from its press point, reset on each release.
        /// </summary>
        private float _deltaY;
        private float _touchPositionY;

        private StateMachineWatcher _watcher;

        public Animator animator;

        [SerializeField]
        [Header("Player Trophies Translation")]
        private TranslationTuple _playerTrophiesTranslation;
        [SerializeField]
        private Text _playerTrophiesText;

        /// <summary>
        /// Id of the registered input zone; it stays -1 until ModelsReady registers it.
        /// </summary>
        private int _inputZoneId = -1;

        [SerializeField]
        private PaginationBulletLayout _paginationBulletLayout;

        /// <summary>
        /// True from a swipe until the animator leaves a move state, which blocks further swipes
        /// meanwhile.
        /// </summary>
        private bool _isInAnimation;

        public TrophyPanel() : base()
        {
        }

        public override void Initialize()
        {
            _langModel = base.GetModel<OwnionLang.Model.LangModel>();
            _trophyModel = base.GetModel<TrophyModel>();
            // When visiting, one visited paddock model serves both as metric source and as user
            // model.
            if(base.ModelExists<VisitingPaddockModel>())
            {
                _playerMetricModel = base.WaitModel<VisitingPaddockModel>();
                _userModel = base.WaitModel<VisitingPaddockModel>();
            }
            else
            {
                _playerMetricModel = base.WaitModel<PlayerMetricModel>();
                _userModel = base.WaitModel<UserModel>();
            }
        }

        public override void ModelsReady()
        {
            _trophyParts = new List<TrophyElementView>(base.GetComponentsInChildren<TrophyElementView>());

            this.RefreshTrophies();

            _inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
            // The zone covers the whole screen.
            InputZone zone = InputEngine.instance.RegisterInputZone(_inputZoneId, new UIManager.Shape.RectShape(0, 0, Screen.width, Screen.height), 12, true, 1);
            zone.inputPressed.Bind(InputPressedHandler);
            zone.inputMoved.Bind(InputMovedHandler);
            zone.inputReleased.Bind(InputReleasedHandler);

            // Example: 12 trophies give ceil(12 / 5) - 1 = 2, so pages 0 to 2 and three bullets; 0
            // trophies give -1 and zero bullets.
            this._maxIndex = (int)System.Math.Ceiling((float)_trophyModel.trophies.Count / (float)this.TROPHIES_PER_PAGE) - 1;
            this._paginationBulletLayout.SetNumPages(this._maxIndex + 1);
            this._paginationBulletLayout.SetSelectedIndex(this._currentIndex);
            this.ComputeTrophies();

            this._watcher = this.animator.GetBehaviour<StateMachineWatcher>();
            this._watcher.stateExit.Bind(ExitTransitionInHandler);

            // Gates OnEnable and OnDisable, which Unity may call before the models are ready.
            _initialized = true;

            _playerTrophiesText.text = this._langModel.GetText(this._langModel.GetFileIdFromFilename(_playerTrophiesTranslation.file), _playerTrophiesTranslation.key).Replace(this.PLAYER_NAME_VAR, this._userModel.GetPlayerName());
        }

        public void RefreshTrophies()
        {
            _fileId = _langModel.LoadFileFromName(this.TRANSLATE_PATH);

            // Row i of page p shows trophy p * 5 + i; on page 2, row 3 shows trophy 13, and rows
            // past the end are hidden.
            for (int i = 0; i < TROPHIES_PER_PAGE; ++i)
            {
                TrophyElementView part = _trophyParts[i];
                if (_currentIndex * TROPHIES_PER_PAGE + i < _trophyModel.trophies.Count)
                {
                    part.container.SetActive(true);
                    Trophy trophy = _trophyModel.trophies[_currentIndex * TROPHIES_PER_PAGE + i];
                    int currentAction = 0;
                    float valueAction = trophy.value;
                    int numberAction = trophy.actionCount;

                    // A metric missing from the player's metrics counts as 0.
                    if (this._playerMetricModel.metrics.ContainsKey(trophy.metric))
                    {
                        currentAction = this._playerMetricModel.metrics[trophy.metric];
                    }

                    string title = _langModel.GetText(_fileId, trophy.name);
                    string description = this._langModel.GetText(_fileId, trophy.description);

                    string metricName = _langModel.GetText(_fileId, trophy.metricName);
                    description = description.Replace(this.NUMBER_VAR, trophy.value.ToString());
                    metricName = metricName.Replace(this.NUMBER_VAR, currentAction.ToString());

                    if (trophy.metric == MetricEnum.JUMPS)
                    {
                        description = description.Replace(this.JUMP_NUMBER_VAR, trophy.actionCount.ToString());
                    }

                    // currentAction / numberAction is integer division, so partial progress is
                    // dropped. For example, 7 actions with actionCount 5 and value 10 give 1 * 10
                    // = 10. An actionCount of 0 throws DivideByZeroException.
                    string scoreText = Mathf.Floor(currentAction / numberAction * valueAction).ToString();

                    part.Fill(title, metricName, scoreText);

                    // Rows are reused across pages, so the previous trophy's tooltip listener is
                    // removed first.
                    part.toolTipButton.onClick.RemoveAllListeners();
                    // part and description are declared inside the loop, so each lambda keeps its
                    // own row's values.
                    part.toolTipButton.onClick.AddListener(() => this.OnClickOnInfo(part.toolTipAnchor, description));
                } else
                {
                    part.container.SetActive(false);
                }
            }
        }

        void OnEnable()
        {
            if(_initialized)
            {
                this.EnableSwipeZone(true);

                this.RefreshTrophies();
                this.ComputeTrophies();

                // The watcher is fetched and bound again each time the panel is enabled.
                this._watcher = this.animator.GetBehaviour<StateMachineWatcher>();
                this._watcher.stateExit.Bind(ExitTransitionInHandler);
            }
        }

        void OnDisable()
        {
            if(_initialized)
            {
                this.EnableSwipeZone(false);
            }

            // Hides the tooltip even before initialization.
            this._trophyToolTipView.Hide();
        }

        private void ComputeTrophies()
        {
            float total = 0;
            List<Trophy> trophies = this._trophyModel.trophies;
            for (int i = 0; i < trophies.Count; ++i)
            {
                int metricValue = 0;

                if (this._playerMetricModel.metrics.ContainsKey(trophies[i].metric))
                {
                    metricValue = this._playerMetricModel.metrics[trophies[i].metric];
                }

                // Uses the same integer-division formula as the row score, summed over all
                // trophies rather than just the current page.
                total += metricValue / trophies[i].actionCount * trophies[i].value;
            }

            this._totalTrophyText.text = System.Math.Floor(total).ToString();
        }

        private void EnableSwipeZone(bool enabled)
        {
            if (enabled == true)
            {
                InputEngine.instance.EnableInputZone(_inputZoneId);
            }
            else
            {
                InputEngine.instance.DisableInputZone(_inputZoneId);
            }
        }

        private void InputPressedHandler(Vector2 position)
        {
            _touchPositionY = position.y;
        }

        private void InputMovedHandler(Vector2 newTouchPosition)
        {
            // Measured from the press point, so only the latest move matters at release.
            _deltaY = newTouchPosition.y - _touchPositionY;
        }

        private void InputReleasedHandler(bool a)
        {
            // For example, a press at y 300 and a move to 380 give 80, which passes the 50
            // threshold.
            if (Mathf.Abs(_deltaY) > SWIPE_THRESHOLD && this._isInAnimation == false)
            {
                bool down = _deltaY < 0;

                // An upward drag (positive delta) goes to the next page with the "Down" trigger; a
                // downward drag goes back with "Up".
                if (down == false && _currentIndex < _maxIndex)
                {
                    _trophyToolTipView.Hide();

                    animator.SetTrigger("Down");
                    // The index changes now, but the rows refresh only in ExitTransitionInHandler,
                    // once the animator leaves the move state.
                    ++this._currentIndex;
                    this._paginationBulletLayout.SetSelectedIndex(this._currentIndex);
                    this._isInAnimation = true;
                }
                else if (down == true && _currentIndex > 0)
                {
                    _trophyToolTipView.Hide();

                    animator.SetTrigger("Up");
                    --this._currentIndex;
                    this._paginationBulletLayout.SetSelectedIndex(this._currentIndex);
                    this._isInAnimation = true;
                }
            }

            // Reset so a later tap without movement cannot reuse an old delta.
            _deltaY = 0;
        }

        private void ExitTransitionInHandler(AnimatorStateInfo info)
        {
            // Rows are refilled when either move-out state finishes, so the content changes
            // mid-animation.
            if (info.IsName("Base Layer.Row Move Out") || info.IsName("Base Layer.Row Move In Reverse"))
            {
                if (this._watcher.stateExit.HasCallback(this.ExitTransitionInHandler))
                {
                    RefreshTrophies();
                    _isInAnimation = false;
                }
            }
        }

        private void OnClickOnInfo(GameObject anchorGO, string description)
        {
            // A second click on the same anchor hides the tooltip; a click on another anchor moves
            // it there.
            if (this._trophyToolTipView.gameObject.activeSelf == false ||
                this._trophyToolTipView.anchorGo != anchorGO)
            {
                this._trophyToolTipView.Show(anchorGO, description);
            }
            else
            {
                this._trophyToolTipView.Hide();
            }
        }
    }
}
