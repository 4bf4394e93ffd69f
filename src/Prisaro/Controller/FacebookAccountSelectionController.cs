using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class FacebookAccountSelectionController : AbstractController
	{
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			FacebookExtract selected = GetEvent<MVCEvent<FacebookExtract>>().content;
			string facebookId = MSDK.SocialConnection_GetInfo(MSDK.msdk_NetworkId.Facebook).userId;
			Dispatcher.Dispatch(new FacebookSyncEvent(FacebookEvent.FACEBOOK_SYNC, facebookId, selected.federatedId, _userModel.federatedId));
		}
	}
}
