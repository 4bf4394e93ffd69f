using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class MSDKDeviceRegistrationController : AbstractController
	{
		protected UserModel _userModel;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			MSDK.Registration_Register(RegistrationEndedHandler);
		}

		private void RegistrationEndedHandler(MSDK.msdk_Result result, MSDK.msdk_UserInfo userInfo)
		{
			if (result.status == MSDK.msdk_Status.MSDK_SUCCESS)
			{
				_userModel.tempDeviceFederatedId = userInfo.userId;
				_userModel.accountReset.Bind(AccountResetHandler);
				Dispatcher.Dispatch(new UserEvent(UserEvent.CONNECT, UserEvent.ID_FROM_FEDERATED_ID, userInfo.userId));
			}
		}

		private void AccountResetHandler(bool reset)
		{
			MSDK.Registration_Unregister();
		}
	}
}
