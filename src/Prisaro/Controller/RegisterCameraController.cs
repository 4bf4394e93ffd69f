using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Keeps the event's camera under its id.
	/// </summary>
	public class RegisterCameraController : AbstractController
	{
		public override void Execute()
		{
			CameraEvent cameraEvent = GetEvent<CameraEvent>();
			GetModel<CameraModel>().RegisterCamera(cameraEvent.cameraId, cameraEvent.camera);
		}
	}
}
