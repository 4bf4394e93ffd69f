using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SetFxAgentController : AbstractController
	{
		public override void Execute()
		{
			FxEvent fxEvent = GetEvent<FxEvent>();
			GetModel<FxModel>().SetAgent(fxEvent.agentId, fxEvent.agent);
		}
	}
}
