using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Gives the effects the agent they follow under the event's id.
	/// </summary>
	public class SetFxAgentController : AbstractController
	{
		public override void Execute()
		{
			FxEvent fxEvent = GetEvent<FxEvent>();
			GetModel<FxModel>().SetAgent(fxEvent.agentId, fxEvent.agent);
		}
	}
}
