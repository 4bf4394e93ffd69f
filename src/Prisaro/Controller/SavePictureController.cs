using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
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
