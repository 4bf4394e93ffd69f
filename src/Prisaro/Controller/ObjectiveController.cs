using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ObjectiveController : AbstractController
	{
		public override void Execute()
		{
			NavigationEvent navigationEvent = GetEvent<NavigationEvent>();
			NavigationModel navigationModel = GetModel<NavigationModel>();
			if (evt.id == NavigationEvent.ADD_OBJECTIVE)
			{
				navigationModel.AddObjective(navigationEvent.objective, navigationEvent.clearStack);
			}
			else
			{
				navigationModel.RemoveObjective(navigationEvent.objective);
			}
		}
	}
}
