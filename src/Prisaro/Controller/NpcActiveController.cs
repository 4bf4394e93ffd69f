using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class NpcActiveController : AbstractController
	{
		public override void Execute()
		{
			GetModel<NpcModel>().active = GetEvent<MVCEvent<bool>>().content;
		}
	}
}
