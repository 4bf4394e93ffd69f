using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class RegisterCameraController : AbstractController
	{
		public override void Execute()
		{
			CameraEvent cameraEvent = GetEvent<CameraEvent>();
			GetModel<CameraModel>().RegisterCamera(cameraEvent.cameraId, cameraEvent.camera);
		}
	}
}
