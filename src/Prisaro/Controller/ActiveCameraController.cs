using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Makes the event's camera the one that renders.
	/// </summary>
	public class ActiveCameraController : AbstractController
	{
		public override void Execute()
		{
			GetModel<CameraModel>().ActivateCamera(GetEvent<CameraEvent>().cameraId);
		}
	}
}
