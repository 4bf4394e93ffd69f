using Ownion.Event;
using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Service
{
	public class PlayerStickService : AbstractService
	{
		private static readonly float DEGREES_PER_PIXEL = 0.25f;

		private InputModel _inputModel;
		private ApplicationModel _applicationModel;
		private bool _wasActive;
		private Vector2 _lastPosition;

		public override void Start()
		{
			_inputModel = GetModel<InputModel>();
			_applicationModel = GetModel<ApplicationModel>();
		}

		public override void Update()
		{
			bool active = _inputModel.stick.isActive && _applicationModel.applicationState == ApplicationState.IN_GAME;
			if (active && _wasActive && _inputModel.stick.realPosition.x != _lastPosition.x)
			{
				Dispatcher.Dispatch(new MVCEvent<float>(PlayerEvent.TURN, (_inputModel.stick.realPosition.x - _lastPosition.x) * DEGREES_PER_PIXEL));
			}
			_wasActive = active;
			_lastPosition = _inputModel.stick.realPosition;
		}
	}
}
