using Ownion.Service;
using Prisaro.Event;
using UnityEngine;

namespace Prisaro.Service
{
	public class MSDKUserProfileService : AbstractService
	{
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
			MSDK.SocialConnection_Connect(Application.platform == RuntimePlatform.IPhonePlayer ? MSDK.msdk_NetworkId.MSDK_NID_GAMECENTER : MSDK.msdk_NetworkId.MSDK_NID_GOOGLE, ConnectionEndedHandler);
		}

		private void ConnectionEndedHandler(MSDK.msdk_NetworkId networkId, MSDK.msdk_Result result, MSDK.msdk_UserInfo userInfo)
		{
			bool succeed = result.status == MSDK.msdk_Status.MSDK_SUCCESS;
			Dispatcher.Dispatch(new MobileNetworkConnectionEvent(MobileNetworkConnectionEvent.CONNECTION_ENDED, succeed, succeed ? null : result, userInfo, true));
		}
	}
}
