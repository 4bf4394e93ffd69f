using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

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
			int id = evt.id;
			if (id == CameraEvent.CHANGE_SETTING)
			{
				_cameraModel.setting = GetEvent<CameraEvent>().cameraId;
			}
			else if (id == CameraEvent.FREEZE)
			{
				_cameraModel.frozen = true;
			}
			else if (id == CameraEvent.RESET)
			{
				_cameraModel.frozen = false;
				_cameraModel.setting = UniqueCameraId.MAIN;
				_cameraModel.reset.Execute(true);
			}
			else if (id == CameraEvent.ON_BRIDGE)
			{
				_cameraModel.onBridge = true;
			}
			else if (id == CameraEvent.OFF_BRIDGE)
			{
				_cameraModel.onBridge = false;
			}
		}
	}
}
