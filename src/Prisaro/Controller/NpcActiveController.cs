using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Activates or deactivates the non-player characters of the scene.
	/// </summary>
	public class NpcActiveController : AbstractController
	{
		public override void Execute()
		{
			GetModel<NpcModel>().active = GetEvent<MVCEvent<bool>>().content;
		}
	}
}
