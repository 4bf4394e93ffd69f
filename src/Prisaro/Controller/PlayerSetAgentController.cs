using Avocadow.AI.Core.Msa;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Gives the player the agent it controls (the horse ridden in the scene).
	/// </summary>
	public class PlayerSetAgentController : AbstractController
	{
		public override void Execute()
		{
			GetModel<PlayerModel>().agent = GetEvent<MVCEvent<Agent>>().content;
		}
	}
}
