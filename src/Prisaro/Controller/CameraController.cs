using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	/// <summary>
	/// Drives the main camera's rig: CHANGE_SETTING switches it to the event's camera setting, FREEZE stops it
	/// following the player, RESET unfreezes it and puts it back behind the player on its main setting,
	/// ON_BRIDGE and OFF_BRIDGE tell it the player enters or leaves a bridge.
	/// </summary>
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
