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

		private void Share(ShareType shareType)
		{
			GetService<MSDKSocialShareService>().stopSharing.Execute(new ShareResponse(false, shareType));
		}
	}
}
