/*
 * Plays a full-screen animated sequence when the application enters the animated-sequence state,
 * then returns to the in-game state. Entry switches to the sequence camera, instantiates the
 * prefab for the model's current sequence and triggers Play. When the animator leaves Play, or the
 * player skips, the instance is destroyed and stop-sequence and in-game events are dispatched. A
 * full-screen input zone counts presses, and the second press removes the zone and reveals the
 * skip button.
 */
using Ownion.Mediator;
using UnityEngine;
using Prisaro.Model;
using System.Collections.Generic;
using Prisaro.Type.Enum;
using Ownion.Event;
using Prisaro.Event;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using UnityEngine.UI;
using UIManager.Shape;
using UIManager.InputSystem;
using UIManager;

namespace Prisaro.Mediator
{
	public class AnimatedSequenceMediator : AbstractMediator 
	{
		[SerializeField]
		private List<GameObject>	_animatedSequencePrefabs;
		[SerializeField]
		private Transform 			_animatedSequenceRoot;
		[SerializeField]
		private Canvas				_animatedSequenceCanvas;
		[SerializeField]
		private Button 				_skipButton;
		[SerializeField]
		private Text				_skipButtonText;

		private ApplicationModel 	_applicationModel;
		private AnimatedSequenceModel	_animatedSequenceModel;
		private GameObject			_currentAnimatedSequenceGO;
		private StateMachineWatcher	_watcher;

		private int					_pressCount = 0;
		private int                 _inputZoneId = -1;

		public override void Initialize ()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_animatedSequenceModel = GetModel<AnimatedSequenceModel> ();

			_applicationModel.applicationStateChanged.Bind (OnApplicationStateChanged);
			_animatedSequenceModel.started.Bind (AnimationStartedHandler);

			_inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
			InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(0, 0, Screen.width, Screen.height), 0, true);

			OnApplicationStateChanged(_applicationModel.applicationState);
		}
			
		public void AnimationStartedHandler(bool a)
		{
			if (_animatedSequenceModel.currentAnimation != AnimatedSequenceEnum.NONE)
			{
				Dispatcher.Dispatch(new CameraEvent(CameraEvent.ACTIVE_CAMERA, UniqueCameraId.ANIMATED_SEQUENCE));
				_animatedSequenceCanvas.gameObject.SetActive(true);

				// The sequence enum value is used directly as the prefab list index, so the list
				// order must follow the enum.
				_currentAnimatedSequenceGO = GameObject.Instantiate(_animatedSequencePrefabs[(int)_animatedSequenceModel.currentAnimation]) as GameObject;
				// Passing false keeps the prefab's local layout values instead of preserving its
				// world position.
				_currentAnimatedSequenceGO.transform.SetParent(_animatedSequenceRoot.transform, false);

				Animator animator = _currentAnimatedSequenceGO.GetComponent<Animator>();
				animator.SetTrigger ("Play");

				_watcher = animator.GetBehaviour<StateMachineWatcher>();
				_watcher.stateExit.Bind(ExitTransitionInHandler);
			}
		}

		private void ExitTransitionInHandler(AnimatorStateInfo info)
		{
			if (info.IsName("Base Layer.Play"))
			{
				// The handler acts only while it is still bound, so it does nothing once
				// SkipSequence has unbound it.
				if (_watcher.stateExit.HasCallback(ExitTransitionInHandler))
				{
					_animatedSequenceCanvas.gameObject.SetActive(false);
					_watcher.stateExit.Unbind(ExitTransitionInHandler);
					GameObject.Destroy(_currentAnimatedSequenceGO);

					Dispatcher.Dispatch(new MVCEvent(AnimatedSequenceEvent.STOP_SEQUENCE));
					Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
				}
			}
		}

		private void OnApplicationStateChanged(ApplicationState state)
		{
			if (state == ApplicationState.ANIMATED_SEQUENCE)
			{
				AnimationStartedHandler(true);
				_pressCount = 0;
				// The zone is deleted after the second press, so it is registered again here when
				// the state is re-entered.
				InputZone inputZone = InputEngine.instance.GetInputZone(_inputZoneId);
				if (inputZone == null)
				{
					InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(0, 0, Screen.width, Screen.height), 0, true);
					inputZone = InputEngine.instance.GetInputZone(_inputZoneId);
				}
				inputZone.inputPressed.Bind(InputPressedHandler);
			}
		}

		void InputPressedHandler(Vector2 position)
		{
			// Pre-increment means the first press only counts and the second reveals the skip
			// button. No later presses arrive because the zone is then deleted.
			if (++_pressCount == 2)
			{
				InputZone input = InputEngine.instance.GetInputZone(_inputZoneId);
				if (input != null
					&& input.inputPressed.HasCallback(InputPressedHandler))
				{
					input.inputPressed.Unbind(InputPressedHandler);
				}
				InputEngine.instance.DisableInputZone(_inputZoneId);
				InputEngine.instance.DeleteInputZone(_inputZoneId);

				_skipButton.image.enabled = true;
				_skipButtonText.enabled = true;
				_skipButton.interactable = true;
				_skipButton.onClick.AddListener(SkipSequence);
			}
		}

		void SkipSequence()
		{
			// Mirrors the natural end in ExitTransitionInHandler: hide the canvas, unbind, destroy
			// the instance and dispatch the same two events.
			_animatedSequenceCanvas.gameObject.SetActive(false);
			_watcher.stateExit.Unbind(ExitTransitionInHandler);
			GameObject.Destroy(_currentAnimatedSequenceGO);

			Dispatcher.Dispatch(new MVCEvent(AnimatedSequenceEvent.STOP_SEQUENCE));
			Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
		}

		public override void Destroy()
		{
			// The zone may already be deleted after the second press, hence the null check.
			InputZone input = InputEngine.instance.GetInputZone(_inputZoneId);
			if (input != null
				&& input.inputPressed.HasCallback(InputPressedHandler))
			{
				input.inputPressed.Unbind(InputPressedHandler);
			}
		}
	}
}
