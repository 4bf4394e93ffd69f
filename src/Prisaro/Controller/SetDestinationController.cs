using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SetDestinationController : AbstractController
	{
		private static readonly int GUIDE_MASK = 12;
		private static readonly float CAPS_RADIUS = 15f;

		public override void Execute()
		{
			TeleportEvent teleportEvent = GetEvent<TeleportEvent>();
			Objective objective = new Objective(ObjectiveType.GUIDE);
			objective.relatedActivity = teleportEvent.abstractQuest;
			objective.guideToCustomPlace = teleportEvent.custoPlace;
			objective.mask = GUIDE_MASK;
			objective.fadeDistance = CAPS_RADIUS;
			objective.ChangeDestination(teleportEvent.sceneId, teleportEvent.position);
			objective.AddCaps(teleportEvent.position, CAPS_RADIUS);
			NavigationModel navigationModel = GetModel<NavigationModel>();
			navigationModel.teleportPosition = teleportEvent.teleportPosition;
			navigationModel.teleportRotation = teleportEvent.teleportRotation;
			Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.ADD_OBJECTIVE, objective));
		}
	}
}
