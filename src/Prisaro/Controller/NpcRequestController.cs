using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class NpcRequestController : AbstractController
	{
		public override void Execute()
		{
			GetModel<NpcModel>().AnswerRequest(GetEvent<MVCEvent<bool>>().content);
		}
	}
}
