/*
 * Runs a timing prompt for a jump. When the player model turns the jump button on, a cursor circle
 * shrinks from 1.3 toward zero over the jump preparation time. A zone circle marks a band around
 * 0.5 whose width comes from the obstacle level and the horse's jump value. A click sets canJump
 * from whether the cursor is inside that band, dispatches a JumpEvent and shows one of three
 * unique texts. A feedback timer keeps the widgets and text up until its stopped handler hides
 * them.
 */
using UnityEngine;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.Type;
using UIManager;
using Prisaro.Event;
using Prisaro.Type;
using Ownion.Event.Responder;
using Prisaro.Model;

namespace Prisaro.Mediator
{
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	[AddComponentMenu( "Scripts/Prisaro/Mediator/GUI/Jump Button" )]
	public class JumpButtonMediator : AbstractMediator
	{
		private const float BASE_CURSOR_THICKNESS = 0.1f;
		private const float FEEDBACK_DURATION = 1.75f;
		
		public RectTransform zone;
		public RectTransform cursor;
		public RectTransform background;
		
		private bool _isActive = false;
		public bool isActive 
		{
			get
			{
				return _isActive;
			}
			set 
			{
				_isActive = value;
			}
		}
		
		private float _activatedTime = -1.0f;
		private float _additionalScale = 1.3f;
		/// <summary>
		/// True while no prompt is running. Update and OnClick do nothing in that case, so each
		/// prompt takes at most one click.
		/// </summary>
		private bool _isDone = true;
		
		[SerializeField]
		private Color _startColor = Color.white;
		
		[SerializeField]
		private Color _failColor = Color.white;
		
		[SerializeField]
		private Color _cursorSuccessColor = Color.white;
		private Color _cursorDefaultColor = Color.white;
		
		private PlayerModel _playerModel;
		private ObstacleModel _obstacleModel;
		private HorsesModel _horsesModel;
		private UICircle _cursorCircle;
		private UICircle _zoneCircle;
		
		private float _currentDifficulty;
		private float _currentScale;
		
		private Timer _feebackTimer;
		private float _currentTimeScale;
		
		public override void Initialize()
		{
			_playerModel = GetModel<PlayerModel>();
			_obstacleModel = GetModel<ObstacleModel>();
			_horsesModel = GetModel<HorsesModel>();
			_cursorCircle = cursor.GetComponent<UICircle>();
			_zoneCircle = zone.GetComponent<UICircle>();
			_cursorDefaultColor = _cursorCircle.color;
			
			_playerModel.jumpButtonActiveChanged.Bind( JumpButtonActiveHandler );
			_feebackTimer = new Timer( FEEDBACK_DURATION, false );
			// When the timer stops, it hides both the unique texts and the widgets.
			_feebackTimer.stopped.Bind( FeedbackTimerStoppedHandler );
			_feebackTimer.Start();
		}
		
		protected override void OnDestroy()
		{
			if( _playerModel != null )
			{
				_playerModel.jumpButtonActiveChanged.Unbind( JumpButtonActiveHandler );
			}
		}
		
		public void JumpButtonActiveHandler( bool isActive )
		{
			if( isActive == true )
			{
				Show();
			}
			else
			{
				Hide();
			}
		}
		
		private void FeedbackTimerStoppedHandler( Timer a )
		{
			HideFeedBacks();
			Hide();
		}
		
		private void HideFeedBacks()
		{
			_feebackTimer.Pause();
			UIManager.UniqueTextManager.instance.HideUniqueText( 31 );
			UIManager.UniqueTextManager.instance.HideUniqueText( 33 );
			UIManager.UniqueTextManager.instance.HideUniqueText( 32 );
		}
		
		
		
		public void Show()
		{
			_isDone = false;
			_activatedTime = Time.time;
			// The time scale is captured here and held for the whole prompt, so a later change to
			// it does not alter this prompt's speed.
			_currentTimeScale = _playerModel.environment.timeScale;
			cursor.localScale = Vector3.one;
			SetUpZone();
			_cursorCircle.SetAllDirty();
			ToggleDisplay( true );
			HideFeedBacks();
		}
		
		public void Hide()
		{
			_isDone = true;
			// While the feedback timer runs, the widgets stay visible. FeedbackTimerStoppedHandler
			// calls Hide again once the timer stops.
			if( _feebackTimer.isRunning == false )
			{
				ToggleDisplay( false );
			}
		}
		
		public void Update()
		{
			if( _isDone == false )
			{
				// Elapsed time divided by the environment time scale captured in Show. For
				// example, with timeScale 2, two seconds count as one.
				float animationTime = ( ( Time.time - _activatedTime ) / _currentTimeScale );
				// The scale runs linearly from _additionalScale (1.3) at the start down to 0 when
				// animationTime reaches JUMP_PREPARATION_TIME. Halfway through it is 0.65.
				_currentScale = ( 1.0f - animationTime / PlayerModel.JUMP_PREPARATION_TIME ) * _additionalScale;
				
				// The cursor ran out without a click, so the prompt ends as a failure. Text 33 is
				// shown, as for a click below the band, and the feedback timer is reset.
				if( _currentScale <= 0.0f )
				{
					cursor.localScale = Vector3.zero;
					_isDone = true;
					UIManager.UniqueTextManager.instance.ShowUniqueText( 33 );
					_zoneCircle.color = _failColor;
					_feebackTimer.Reset( true );
				}
				else // cursorScale still good
				{
					_cursorCircle.SetUpCircle( _currentScale, BASE_CURSOR_THICKNESS );
					_cursorCircle.SetAllDirty();
					
					// Colours the cursor while it is inside the band, showing the player when a
					// click would succeed.
					if( CanJump() )
					{
						_cursorCircle.color = _cursorSuccessColor;
					}
					else
					{
						_cursorCircle.color = _cursorDefaultColor;
					}
				}
			}
		}
		
		public void SetUpZone()
		{
			// Difficulty goes from BEGINNER at obstacle level 0 to EXPERT when the level equals
			// the horse's jump. For example, level 2 and jump 4 give the midpoint of the two
			// constants. The float cast keeps the ratio from being integer division.
			_currentDifficulty =  PlayerModel.JUMP_DIFFICULTY_EXPERT + ( PlayerModel.JUMP_DIFFICULTY_BEGINNER - PlayerModel.JUMP_DIFFICULTY_EXPERT ) * (1-( (float)_obstacleModel.current.level / _horsesModel.GetCurrentHorse().jump ));
			_zoneCircle.SetUpCircle(  0.5f, _currentDifficulty - 0.05f );
			_zoneCircle.SetAllDirty();
			_zoneCircle.color = _startColor;
		}
		
		public void OnClick()
		{
			if( _isDone == false )
			{
				_playerModel.canJump = CanJump();
				if( ! _playerModel.canJump )
				{
					_zoneCircle.color = _failColor;
				}
				
				_isDone = true;
				Dispatcher.Dispatch( new JumpEvent( JumpEvent.SET_STATE, PlayerJumpStateEnum.CLICK, 1.0f ) );
				
				// Uses the same bounds as CanJump: a scale below 0.5 - d/2 shows text 33, one
				// above 0.5 + d/2 shows 32, and anything else shows 31.
				if( _currentScale < 0.5f - _currentDifficulty/2 )
				{
					UIManager.UniqueTextManager.instance.ShowUniqueText( 33 );
				}
				else 
				{
					if( _currentScale > 0.5f + _currentDifficulty/2 )
					{
						UIManager.UniqueTextManager.instance.ShowUniqueText( 32 );
					}
					else
					{
						UIManager.UniqueTextManager.instance.ShowUniqueText( 31 );
					}
				}
				_feebackTimer.Reset(true);
			}
			
		}
		
		private void ToggleDisplay( bool isActive )
		{
			_isActive = isActive;
			zone.gameObject.SetActive( isActive );
			cursor.gameObject.SetActive( isActive );
			background.gameObject.SetActive( isActive );
		}
		
		private bool CanJump()
		{
			// True when the cursor scale lies strictly inside the band 0.5 ± difficulty/2. For
			// example, a difficulty of 0.2 accepts scales between 0.4 and 0.6.
			return ( _currentScale < 0.5f + _currentDifficulty/2 ) && ( _currentScale > 0.5f - _currentDifficulty/2 );
		}
	}
}
