/*
 * Wraps the application-state change in a full-screen transition. A click picks the
 * in-game-to-menu or menu-to-menu animation, saves the current UI lock, applies the transition
 * lock and plays the animation. Leaving TransitionIn runs the base click and then the subclass
 * hook. Leaving TransitionOut restores the saved lock and unbinds the handler. The bound callback
 * serves as the in-progress flag, so repeated clicks during a transition are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Ownion.Mediator;
using Ownion.Event;
using Prisaro.Event;
using Assets.Source.Type.Enum;
using AvocadowCore.AI.Core.Msa.Module.Animation;

namespace Prisaro.Mediator
{
	public class AnimatedApplicationStateButtonMediator : ApplicationStateButtonMediator 
	{
		private UIModel 				_uiModel;
		private ApplicationModel 		_applicationModel;
		private StateMachineWatcher 	_watcher;
		private InteractiveUIEnum		_lockZone = InteractiveUIEnum.DEACTIVATE;

		public AnimatedApplicationStateButtonMediator ()
		{
		}

		public override void Initialize()
		{
			_uiModel = GetModel<UIModel>() as UIModel;
			_applicationModel = GetModel<ApplicationModel>();
		}

		public override void OnClick()
		{
			// Clicking for the state already active, or while the transition lock is held, does
			// nothing.
			if (_applicationModel.applicationState != state
				&& _uiModel.currentLock != InteractiveUIEnum.TRANSITION_SCREEN_CANVAS_LOCKER)
			{
				AnimatedUIEnum transition = AnimatedUIEnum.TRANSITION_MENU_TO_MENU;
				if (_applicationModel.applicationState == ApplicationState.IN_GAME)
				{
					transition = AnimatedUIEnum.TRANSITION_INGAME_TO_MENU;
				}
				else
				{
					transition = AnimatedUIEnum.TRANSITION_MENU_TO_MENU;					
				}

				_watcher = _uiModel.animatedUICollection[transition].GetBehaviour<StateMachineWatcher>();

				if (!_watcher.stateExit.HasCallback(ExitTransitionInHandler))
				{
					_lockZone = _uiModel.currentLock;
					_uiModel.ActiveLockUI(InteractiveUIEnum.TRANSITION_SCREEN_CANVAS_LOCKER);
					_watcher.stateExit.Bind(ExitTransitionInHandler);
					Dispatcher.Dispatch(new UIEvent(UIEvent.PLAY_ANIMATED_UI, transition));
				}
			}
		}

		protected void ExitTransitionInHandler(AnimatorStateInfo info)
		{
			if(info.IsName("Base Layer.TransitionIn")) 
			{
				if (_watcher.stateExit.HasCallback(ExitTransitionInHandler))
				{
					base.OnClick ();
					BeforeStateChangedHandler();
				}
			}

			if (info.IsName("Base Layer.TransitionOut"))
			{
				if (_watcher.stateExit.HasCallback(ExitTransitionInHandler))
				{
					if (_uiModel.currentLock == InteractiveUIEnum.TRANSITION_SCREEN_CANVAS_LOCKER)
					{
						// The saved lock is restored only if nothing replaced the transition lock
						// in the meantime.
						_uiModel.ActiveLockUI(_lockZone);
					}
					_watcher.stateExit.Unbind(ExitTransitionInHandler);
				}
			}
		}

		protected virtual void BeforeStateChangedHandler(){

		}
	}
}
