using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Takes a picture of the scene: the UI is hidden while the engine captures the screen, then shown again.
	/// </summary>
	public class SavePictureController : AbstractController
	{
		public override void Execute()
		{
			CameraModel cameraModel = GetModel<CameraModel>();
			cameraModel.uiHiddenForPicture.Execute(true);
			cameraModel.uiHiddenForPicture.Execute(false);
		}
	}
}
