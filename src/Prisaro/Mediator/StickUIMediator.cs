/*
 * Draws a trail of stick touch points, using the Image components under this object as a ring of
 * reusable markers that advances one slot per update tick. It runs only while the app is IN_GAME
 * and the control direction mode is ACTIVE. Activate and Deactivate switch the object and the
 * UpdateService binding together.
 */
using UnityEngine;
using UnityEngine.UI;
using Ownion.Context;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Common;
using Ownion.Mediator;
using Ownion.View;
using Ownion.Signal;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Event;
using Prisaro.Command;

namespace Prisaro.Mediator
{
	public class StickUIMediator : AbstractMediator
	{
		/// <summary>
		/// Angle limit in radians, about 43 degrees from the vertical; a movement within it hides
		/// the marker instead of placing it.
		/// </summary>
		private const float _maxAngle = 0.75f;
		private PlayerModel _playerModel;
		private UpdateService _updateService;
		private ApplicationModel _applicationModel;
		private InputModel _inputModel;
		private Image[] _images;
		private int _index;
		/// <summary>
		/// Vector3.zero stands for no previous sample, so the first active frame always places a
		/// marker.
		/// </summary>
		private Vector3 _oldPosition = Vector3.zero;
		private bool _isMediatorActive;


		public StickUIMediator()
		{

		}

		public override void Initialize()
		{
			_inputModel = GetModel<InputModel>();
			_playerModel = GetModel<PlayerModel>();
			_updateService = GetService<UpdateService>();
			_applicationModel = GetModel<ApplicationModel>();

			// This also includes any Image on this object itself. At least one Image is needed, or
			// the ring indexing in ServiceUpdated fails.
			_images = transform.GetComponentsInChildren<Image>();
			
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			_applicationModel.controlDirModeChanged.Bind(ControlDirModeChangedHandler);
			
			// Order matters: the mode handler may activate outside IN_GAME, and the state handler
			// then deactivates when the state is not IN_GAME.
			ControlDirModeChangedHandler(_applicationModel.controlDirMode);
			ApplicationStateChangedHandler(_applicationModel.applicationState);
		}

		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			if(!_isMediatorActive && state == ApplicationState.IN_GAME && _applicationModel.controlDirMode == ControlDirMode.ACTIVE)
			{
				Activate();
			}
			else if(_isMediatorActive && state != ApplicationState.IN_GAME)
			{
				Deactivate();
			}
		}

		private void ControlDirModeChangedHandler(ControlDirMode mode)
		{
			if(mode == ControlDirMode.ACTIVE)
			{
				Activate();
			}
			else
			{
				Deactivate();
			}
		}

		private void Activate()
		{
			_isMediatorActive = true;
			gameObject.SetActive(true);

			// Activate can run more than once, so this guard keeps a single UpdateService binding.
			if(!_updateService.updated.HasCallback(ServiceUpdated))
			{
				_updateService.updated.Bind(ServiceUpdated);
			}
		}
		
		private void Deactivate()
		{
			_isMediatorActive = false;
			gameObject.SetActive(false);

			if(_updateService.updated.HasCallback(ServiceUpdated))
			{
				_updateService.updated.Unbind(ServiceUpdated);
			}
		}


		private void ServiceUpdated(float dt)
		{
			// The marker used on the last tick drops its double scale before the index moves on.
			_images[_index].rectTransform.localScale = Vector3.one;
			_index = (_index + 1) % _images.Length;
			if(_inputModel.stick.isActive)
			{
				if(_oldPosition != Vector3.zero)
				{
					Vector2 dir = _inputModel.stick.realPosition - (Vector2)_oldPosition;
					
					float curAngle;
					// Forcing 100 puts the angle far past _maxAngle, so a marker is placed. It
					// also avoids dividing by zero when dir.y is 0.
					if((dir.y == 0) || (dir.y < 0 && _playerModel.locomotionModule.engine.speed < 3)) 
					{
						// Hack speed 0 and strafe
						curAngle = 100;
					}
					else
					{
						// Angle from the vertical axis: dir (1,2) gives about 0.46 and is hidden,
						// while dir (2,1) gives about 1.11 and is drawn.
						curAngle = Mathf.Atan(dir.x/dir.y);
					}
					
					if(Mathf.Abs(curAngle) < _maxAngle)
					{
						_images[_index].rectTransform.anchoredPosition = new Vector3(-500,-500);
						_oldPosition = _inputModel.stick.realPosition;
						
						return;
					}
				}
				
				_images[_index].transform.position = _inputModel.stick.realPosition;
				_images[_index].rectTransform.localScale = Vector3.one * 2;
				_oldPosition = _inputModel.stick.realPosition;
			}
			else
			{
				_images[_index].rectTransform.anchoredPosition = new Vector3(-500,-500);
			}
		}
	}
}
