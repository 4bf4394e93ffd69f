using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class CameraController : AbstractController
	{
		private CameraModel _cameraModel;

		public override void CreationComplete()
		{
			_cameraModel = GetModel<CameraModel>();
		}

		public override void Execute()
		{
			if (evt.id == CameraEvent.RESET)
			{
				_cameraModel.reset.Execute(true);
			}
		}
	}
}
