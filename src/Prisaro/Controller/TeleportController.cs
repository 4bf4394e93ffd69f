using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Controller
{
	public class TeleportController : AbstractController
	{
		public override void Execute()
		{
			TeleportEvent teleportEvent = GetEvent<TeleportEvent>();
			NavigationModel navigationModel = GetModel<NavigationModel>();
			Transform player = GetModel<PlayerModel>().agent.actor.gameObject.transform;
			if (evt.id == TeleportEvent.TELEPORT_TO_DESTINATION)
			{
				player.position = navigationModel.teleportPosition;
				player.rotation = navigationModel.teleportRotation;
			}
			else
			{
				player.position = teleportEvent.position;
				player.rotation = teleportEvent.teleportRotation;
			}
			Dispatcher.BroadcastDown(evt);
		}
	}
}
