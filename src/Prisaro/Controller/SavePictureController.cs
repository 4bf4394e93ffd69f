using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class SavePictureController : AbstractController
	{
		public override void Execute()
		{
			CameraModel cameraModel = GetModel<CameraModel>();
			cameraModel.uiHiddenForPicture.Execute(true);
			ScreenshotManager.TakeScreenshot();
			cameraModel.uiHiddenForPicture.Execute(false);
		}
	}
}
