using Ownion.Service;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	public class PrisaroSocialShareService : AbstractService
	{
		public void ShareChallengeSucceed(AbstractChallenge challenge)
		{
			Share(ShareType.CHALLENGE);
		}

		public void ShareMainQuestSucceed()
		{
			Share(ShareType.QUEST);
		}

		public void SharePersonalityQuestSucceed(Horse horse)
		{
			Share(ShareType.PERSONALITY);
		}

		private void Share(ShareType shareType)
		{
			bool connected = MSDK.SocialConnection_IsConnected(MSDK.msdk_NetworkId.Facebook) == MSDK.MSDK_TRUE;
			GetService<MSDKSocialShareService>().stopSharing.Execute(new ShareResponse(connected, shareType));
		}
	}
}
