using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SwitchPaddockHorseController : AbstractController
	{
		private HorsesModel _horsesModel;

		public override void CreationComplete()
		{
			_horsesModel = GetModel<HorsesModel>();
		}

		public override void Execute()
		{
			_horsesModel.currentPaddockHorseId = GetEvent<MVCEvent<uint>>().content;
		}
	}
}
