/*
 * Shows unexpired cross rewards in pages of five rows, each row giving a translated horse name, an
 * activation code and the time left, plus a tooltip button. ModelsReady loads the text templates,
 * builds the reward list and registers a full-screen input zone. A vertical swipe changes the page
 * and fires an animator trigger; the rows are filled again when the watcher reports the exit of
 * the row-move state. A timer updates the countdown of nearly expired rows on the visible page,
 * and rebuilds the list when any of them runs out.
 */
using System.Collections.Generic;
using Ownion.Mediator;
using Prisaro.Model;
using Prisaro.View;
using Prisaro.Type;
using Prisaro.Event;
using OwnionLang.Model;
using OwnionLang.Type;
using Avocadow.Type;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using UnityEngine;
using UIManager.InputSystem;
using UIManager.Shape;
using Ownion.Type;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Source.View;
using Assets.Source.View.Layout;
using UIManager;

namespace Prisaro.Mediator
{
	
	public class CrossRewardMediator : AbstractMediator
	{
		#region Private Fields
		private int _fileId;
		private LangModel _langModel;
		private CrossRewardModel _crossRewardModel;
		private bool _initialized;
		
		private List<CrossRewardElementView> _crossRewardParts;
		
		private List<CrossReward> _crossRewards;
		/// <summary>
		/// Stays -1 until ModelsReady registers the input zone.
		/// </summary>
		private int _inputZoneId = -1;
		/// <summary>
		/// Zero-based index of the page shown; _maxIndex is the last valid page index.
		/// </summary>
		private int _currentIndex;
		private int _maxIndex;
		private float _deltaY;
		private float _touchPositionY;
		private bool _isInAnimation;
		private StateMachineWatcher _watcher;
		
		private string _information = string.Empty;
		private string _activationCode = string.Empty;
		private string _timeLeft = string.Empty;
		/// <summary>
		/// Row positions 0–4 on the current page whose countdown the timer refreshes; cleared on
		/// every page change and rebuild.
		/// </summary>
		private List<int> _timeLeftIndexesToUpdate = new List<int>();
		private int _timeStampNow;
		private Ownion.Type.Timer _timeLeftTimer;
		#endregion
		
		#region Private Constant Fields
		private readonly int SWIPE_THRESHOLD = 50;
		private readonly int CROSS_REWARDS_PER_PAGE = 5;
		private readonly string HORSE_NAME_VAR = "{:horseName}";
		private readonly string TIME_VAR = "{:time}";
		private readonly string ACTIVATION_CODE_VAR = "{:activationCode}";
		
		/// <summary>
		/// Rows whose remaining time, reward timestamp minus now, is below this value get live
		/// countdown updates.
		/// </summary>
		private readonly int DAY_HOUR = 3600;
		#endregion
		
		#region Unity & Mediator
		public CrossRewardMediator()
		{
		}

		public override void Initialize()
		{
			_crossRewardModel = GetModel<CrossRewardModel>();
			_langModel = WaitModel<LangModel>();
		}

		public override void ModelsReady()
		{
			// RefreshCrossRewards indexes rows 0–4 of this list, so at least
			// CROSS_REWARDS_PER_PAGE child row views are expected.
			_crossRewardParts = new List<CrossRewardElementView>(GetComponentsInChildren<CrossRewardElementView>());
			
			// The templates are loaded once; their placeholders are replaced for each row in
			// RefreshCrossRewards.
			_information = _langModel.GetText( _langModel.LoadFileFromName( _informationTranslation.file ),_informationTranslation.key );
			_activationCode = _langModel.GetText( _langModel.LoadFileFromName( _activationCodeTranslation.file ),_activationCodeTranslation.key );
			_timeLeft = _langModel.GetText( _langModel.LoadFileFromName( _timeLeftTranslation.file ),_timeLeftTranslation.key );
			
			
			InitCrossRewards();
						
			_inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
			InputZone inputZone = InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(0, 0, Screen.width, Screen.height), 12, true, 1);
			inputZone.inputPressed.Bind(InputPressedHandler);
			inputZone.inputMoved.Bind(InputMovedHandler);
			inputZone.inputReleased.Bind(InputReleasedHandler);
			
			_watcher = animator.GetBehaviour<StateMachineWatcher>();
			// The state exit of the animator tells the mediator when a page animation has
			// finished.
			_watcher.stateExit.Bind(ExitTransitionInHandler);
			
			// OnEnable and OnDisable check this flag, because Unity can call them before
			// ModelsReady has set up the fields.
			_initialized = true;
		}
		
		private void InitCrossRewards()
		{
			// Keeps only rewards with a non-empty code and a timestamp later than now; order
			// follows the model's dictionary values.
			List<CrossReward> crossRewardsUnsorted = new List<CrossReward>( _crossRewardModel.questIdCrossRewards.Values );
			_crossRewards = new List<CrossReward>();
			for (int i = 0; i < crossRewardsUnsorted.Count; i++) {
				CrossReward crossReward = crossRewardsUnsorted[i];
				if( crossReward.code != string.Empty &&  crossReward.timetamp > Timestamp.now )
					_crossRewards.Add( crossReward);
			}
			
			if( _crossRewards.Count > 0 )
			{
				// Last page index, e.g. 7 rewards give ceil(7/5) - 1 = 1, and 5 rewards give 0.
				_maxIndex = (int)Math.Ceiling( (float)_crossRewards.Count / (float)CROSS_REWARDS_PER_PAGE ) - 1;
				_currentIndex = 0;
				_paginationBulletLayout.SetNumPages( _maxIndex + 1 );
				_paginationBulletLayout.SetSelectedIndex( _currentIndex );
				
				_timeLeftTimer = new Timer( 1, 1, autoStart:true);
				_timeLeftTimer.ticked.Bind(TimerTickedHandler);
				
				_timeLeftTimer.Start();
			}
			
			// Cleared before the refresh so that only rows of the page about to be drawn are added
			// back.
			_timeLeftIndexesToUpdate.Clear();
			RefreshCrossRewards();
		}
		
		private void TimerTickedHandler(Timer timer)
		{
			for (int i = 0; i < _timeLeftIndexesToUpdate.Count; i++) {
				int rowIndex = _timeLeftIndexesToUpdate[i];
				// Converts a row position to a list index, e.g. page 1 row 2 gives 1*5 + 2 = 7.
				CrossReward crossReward = _crossRewards[ _currentIndex * CROSS_REWARDS_PER_PAGE + rowIndex ];
				int timestamp =  crossReward.timetamp - Timestamp.now;
				
				// Refresh cross rewards if a timeleft has expired
				if (timestamp < 0) {
					// Disposes this timer and rebuilds; InitCrossRewards drops the expired reward
					// and starts a new timer if any rewards remain.
					timer.Dispose();
					InitCrossRewards();
					return;
				}
				
				string timeLeftStr = _timeLeft.Replace( TIME_VAR, StringFormatter.GetShortFormatedTime( timestamp) );
				_crossRewardParts[rowIndex].Fill( timeLeftStr );
			}
		}

		public void RefreshCrossRewards()
		{
			// One snapshot of now is used for all rows, so their times share one reference.
			_timeStampNow = Timestamp.now;
			// There is 5 ROWS by page and a bullet pagination is active
			for (int i = 0; i < CROSS_REWARDS_PER_PAGE; i++) {
				CrossRewardElementView crossRewardPart = _crossRewardParts[ i ];
				if( _currentIndex * CROSS_REWARDS_PER_PAGE + i < _crossRewards.Count )
				{
					crossRewardPart.container.SetActive(true);
			
					CrossReward crossReward = _crossRewards[ _currentIndex * CROSS_REWARDS_PER_PAGE + i ];
					
					string horseName = _langModel.GetText( _langModel.LoadFileFromName( crossReward.nameTranslationTuple.file ),crossReward.nameTranslationTuple.key );
					string information = _information.Replace( HORSE_NAME_VAR, horseName );
			
					string activationCode = _activationCode.Replace( ACTIVATION_CODE_VAR, crossReward.code );
					
					string timeLeftStr = _timeLeft.Replace( TIME_VAR, StringFormatter.GetShortFormatedTime( crossReward.timetamp - _timeStampNow) );
					
					
					// Only rows below DAY_HOUR remaining are registered for per-tick updates; the
					// others keep the text set here.
					if( crossReward.timetamp -_timeStampNow < DAY_HOUR)
					{
						_timeLeftIndexesToUpdate.Add(i);
					}
					
					crossRewardPart.Fill( horseName, activationCode, timeLeftStr );
					
					// tooltip info events
					crossRewardPart.toolTipButton.onClick.RemoveAllListeners();
					// Old listeners are removed first, so row views reused across refreshes do not
					// pile up handlers; the lambda captures the locals of this iteration.
					crossRewardPart.toolTipButton.onClick.AddListener( () =>
										{
											OnClickOnInfo( crossRewardPart.toolTipAnchor, information);
										});
				}
				else
				{
					// Rows past the end of the list are hidden, e.g. with 7 rewards page 1 shows
					// rows 0 and 1 only.
					crossRewardPart.container.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// After re-enabling, the input zone is turned back on, the watcher is bound again and the
		/// list is rebuilt so that expired rewards drop out.
		/// </summary>
		private void OnEnable()
		{
			if(_initialized)
			{
				EnableSwipeZone(true);
				_watcher = animator.GetBehaviour<StateMachineWatcher>();
				_watcher.stateExit.Bind(ExitTransitionInHandler);
				InitCrossRewards();
			}
		}
		
		/// <summary>
		/// Stops the countdown timer while hidden; the tooltip is hidden even before
		/// initialization.
		/// </summary>
		private void OnDisable()
		{
			if(_initialized)
			{
				EnableSwipeZone(false);
				if( _timeLeftTimer != null)
				{
					_timeLeftTimer.Stop();
					_timeLeftTimer.Dispose();
				}

			}
			
			_toolTipView.Hide();
		}
		
		[SerializeField]
		private ToolTipView _toolTipView;
		
		
		[SerializeField]
		private PaginationBulletLayout _paginationBulletLayout;
		
		[Header("Activation code translation")]
		[SerializeField]
		private TranslationTuple _activationCodeTranslation;
		
		[Header("Time left translation")]
		[SerializeField]
		private TranslationTuple _timeLeftTranslation;
		
		[Header("information translation")]
		[SerializeField]
		private TranslationTuple _informationTranslation;
		#endregion
		
		#region Public Fields
		public Animator animator;
		#endregion
		
		private void EnableSwipeZone(bool enabled)
		{
			if(enabled)
				InputEngine.instance.EnableInputZone(_inputZoneId);
			else
				InputEngine.instance.DisableInputZone(_inputZoneId);
			
		}
		
		private void InputPressedHandler(Vector2 position)
		{
			_touchPositionY = position.y;
		}

		private void InputMovedHandler(Vector2 newTouchPosition)
		{
			_deltaY = newTouchPosition.y - _touchPositionY;
		}

		private void InputReleasedHandler(bool a)
		{
			// A swipe counts only past the threshold and when no page animation is running; an
			// upward delta goes to the next page with "Down", a downward delta goes back with
			// "Up", each bounded by 0 and _maxIndex.
			if(Mathf.Abs(_deltaY) > SWIPE_THRESHOLD && !_isInAnimation)
			{
				bool scrollDown = _deltaY < 0 ? true : false;
				
				if( !scrollDown && _currentIndex < _maxIndex )
				{
					_toolTipView.Hide();
					animator.SetTrigger( "Down" );
					_currentIndex ++;
					_paginationBulletLayout.SetSelectedIndex( _currentIndex );
					_isInAnimation = true;
					_timeLeftIndexesToUpdate.Clear();
				}
				else if( scrollDown && _currentIndex > 0)
				{
					_toolTipView.Hide();
					animator.SetTrigger( "Up" );
					_currentIndex--;
					_paginationBulletLayout.SetSelectedIndex( _currentIndex );
					_isInAnimation = true;
					_timeLeftIndexesToUpdate.Clear();
				}
			}
			// Reset on every release, so a later tap with no move cannot reuse an old delta.
			_deltaY = 0; 
		}
		
		private void ExitTransitionInHandler( AnimatorStateInfo info )
		{
			// Refreshes rows and unlocks swiping only when one of the two row-move states exits
			// while this handler is still bound.
			if(info.IsName( "Base Layer.Row Move Out" ) || info.IsName( "Base Layer.Row Move In Reverse" ))
			{
				if(_watcher.stateExit.HasCallback( ExitTransitionInHandler ))
				{
					RefreshCrossRewards();
					_isInAnimation = false;
				}
			}
		}
		
		private void OnClickOnInfo( GameObject anchorGO ,string description)
		{
			// Toggles the tooltip: a second click on the same anchor while it is showing hides it,
			// and any other click shows it at that anchor.
			if( !_toolTipView.gameObject.activeSelf || _toolTipView.anchorGo != anchorGO)
			{
				_toolTipView.Show( anchorGO, description);
			}
			else
			{
				_toolTipView.Hide();
			}
		}
	}
}
