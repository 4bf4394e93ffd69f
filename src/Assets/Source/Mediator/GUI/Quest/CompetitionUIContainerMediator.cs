/*
 * Keeps the container active only while the application state is in-game, updating on each state
 * change.
 */
using UnityEngine;
using Ownion.Mediator;
using Prisaro.Model;
using Ownion.Event;
using Prisaro.Event;

namespace Assets.Source.Mediator.GUI.Quest
{
	public class CompetitionUIContainerMediator : AbstractMediator
	{
		public GameObject _container;
		private ApplicationModel _applicationModel;

		public CompetitionUIContainerMediator () 
		{

		}

		public override void Initialize ()
		{
			_applicationModel = GetModel<ApplicationModel>();
			// No initial call is made, so the container keeps its scene state until the first
			// change arrives.
			_applicationModel.applicationStateChanged.Bind (ApplicationStateChangedHandler);	
		}

		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			_container.SetActive(state == ApplicationState.IN_GAME);
		}

	}
}
