/*
 * Button handler that closes the top popup and dispatches a change to the state set on the
 * component, which defaults to in-game; subclasses override OnClick to delay this.
 */
using UnityEngine;

using Prisaro.Model;
using Ownion.Mediator;
using Ownion.Event;
using Prisaro.Event;
using UIManager;

namespace Prisaro.Mediator
{
	public class ApplicationStateButtonMediator : AbstractMediator 
	{
		public ApplicationState state = ApplicationState.IN_GAME;

		public ApplicationStateButtonMediator ()
		{
		}

		public override void Initialize()
		{

		}

		public virtual void OnClick()
		{
			PopupManager.instance.PopView();
			Dispatcher.Dispatch (new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, state));
		}
	}
}
