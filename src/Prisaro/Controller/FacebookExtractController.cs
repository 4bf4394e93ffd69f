using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class FacebookExtractController : AbstractController
	{
		private FacebookModel _facebookModel;
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_facebookModel = GetModel<FacebookModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			_facebookModel.isConnected = MSDK.SocialConnection_IsConnected(MSDK.msdk_NetworkId.Facebook) == MSDK.MSDK_TRUE;
			if (!_facebookModel.isConnected)
			{
				return;
			}
			FacebookExtract extract = new FacebookExtract();
			extract.federatedId = _userModel.federatedId;
			extract.playerName = _userModel.playerName;
			extract.playerId = _userModel.playerId;
			Dispatcher.Dispatch(new MVCEvent<FacebookExtract>(FacebookEvent.FACEBOOK_UPDATE, extract));
		}
	}
}
