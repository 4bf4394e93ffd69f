using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ActiveCameraController : AbstractController
	{
		public override void Execute()
		{
			GetModel<CameraModel>().ActivateCamera(GetEvent<CameraEvent>().cameraId);
		}
	}
}
