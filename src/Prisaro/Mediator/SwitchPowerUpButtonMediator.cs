/*
 * Wires a button that activates the power-up in slot one and shows the button only in game. The
 * button and its image are enabled only while the application state is IN_GAME and the current
 * objective is not a CHALLENGE. Without NavigationModel both start disabled and objective changes
 * are not tracked. A click dispatches ACTIVATE_POWER_UP unless powerUpOne is NONE.
 */
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.View;
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator {

	[RequireComponent(typeof (Button))]
	[AddComponentMenu("Scripts/Prisaro/Mediator/GUI/SwitchPowerUpButton")]
	public class SwitchPowerUpButtonMediator : AbstractMediator {

		public Image image;
		public Button button;

		private ApplicationModel _applicationModel = null;
		private NavigationModel _navigationModel = null;
		private PowerUpModel _powerUpModel = null;
		
		private Objective _currentObjective = null;

		public SwitchPowerUpButtonMediator () : base() { }

		public override void Initialize () {
			_applicationModel = GetModel<ApplicationModel>();
			_powerUpModel = GetModel<PowerUpModel>();
			button.onClick.AddListener(ClickHandler);

			if (ModelExists<NavigationModel>() == true)
			{
				_navigationModel = GetModel<NavigationModel>();
				
				_navigationModel.objectiveChanged.Bind(ObjectiveChangedHandler);
			} 
			else
			{
				image.enabled = false;
				button.enabled = false;
			}
			
		   	_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
		}

		private void ClickHandler()
		{
			if (_powerUpModel.powerUpOne != PowerUpModel.POWER_UP_TYPE.NONE)
			{
				Dispatcher.Dispatch(new MVCEvent<PowerUpModel.POWER_UP_TYPE>(PowerUpEvent.ACTIVATE_POWER_UP, _powerUpModel.powerUpOne));
			}
		}

		/// <summary>
		/// A null objective is stored, but visibility is not recomputed until the next application
		/// state change.
		/// </summary>
		private void ObjectiveChangedHandler(Objective objective)
		{
			_currentObjective = objective;

			if (objective == null)
				return;

			ComputeVisibility();
		}

		public void ApplicationStateChangedHandler(ApplicationState mode) 
		{
			ComputeVisibility();
		}

		/// <summary>
		/// For example, in IN_GAME with a CHALLENGE objective both stay disabled; with no
		/// objective, only the IN_GAME check applies.
		/// </summary>
		private void ComputeVisibility()
		{
			if (_currentObjective == null)
			{
				image.enabled = _applicationModel.applicationState == ApplicationState.IN_GAME;
				button.enabled = _applicationModel.applicationState == ApplicationState.IN_GAME;
			}
			else
			{
				image.enabled = _applicationModel.applicationState == ApplicationState.IN_GAME && _currentObjective.type != ObjectiveType.CHALLENGE;
				button.enabled = _applicationModel.applicationState == ApplicationState.IN_GAME && _currentObjective.type != ObjectiveType.CHALLENGE;
			}
		}
	}
}
