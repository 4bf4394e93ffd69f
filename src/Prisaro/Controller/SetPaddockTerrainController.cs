using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SetPaddockTerrainController : AbstractController
	{
		public override void Execute()
		{
			GetModel<PaddockModel>().mapId = GetEvent<LoadPaddockTerrainEvent>().mapId;
		}
	}
}
