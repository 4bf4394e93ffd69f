using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Mediator
{
	[AddComponentMenu("Scripts/Prisaro/Mediator/UniqueCameraMediator")]
	public class UniqueCameraMediator : AbstractMediator
	{
		[SerializeField]
		private UniqueCameraId _id;

		public override void ModelsReady()
		{
			Dispatcher.Dispatch(new CameraEvent(CameraEvent.REGISTER_CAMERA, _id, GetComponent<Camera>()));
		}
	}
}
