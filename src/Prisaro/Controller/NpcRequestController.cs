using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Gives the player's answer (accepted or refused) to the request a non-player character made.
	/// </summary>
	public class NpcRequestController : AbstractController
	{
		public override void Execute()
		{
			GetModel<NpcModel>().AnswerRequest(GetEvent<MVCEvent<bool>>().content);
		}
	}
}
