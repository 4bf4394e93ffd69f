using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Controller
{
	public class PlayerTeleportController : AbstractController
	{
		public override void Execute()
		{
			TeleportEvent teleportEvent = GetEvent<TeleportEvent>();
			Transform transform = GetModel<PlayerModel>().agent.actor.gameObject.transform;
			transform.position = teleportEvent.position;
			transform.rotation = teleportEvent.teleportRotation;
		}
	}
}
