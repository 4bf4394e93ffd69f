using Avocadow.AI.Core.Msa;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class PlayerSetAgentController : AbstractController
	{
		public override void Execute()
		{
			GetModel<PlayerModel>().agent = GetEvent<MVCEvent<Agent>>().content;
		}
	}
}
