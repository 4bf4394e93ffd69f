using Ownion.Controller;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Controller
{
	public class TeleportController : AbstractController
	{
		public override void Execute()
		{
			NavigationModel navigationModel = GetModel<NavigationModel>();
			Transform player = GetModel<PlayerModel>().agent.actor.gameObject.transform;
			player.position = navigationModel.teleportPosition;
			player.rotation = navigationModel.teleportRotation;
		}
	}
}
