using Ownion.Service;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	/// <summary>
	/// Shares the player's successes (a challenge won ...) on the social networks. The SDK here has no sharing:
	/// nothing is shared, and the SDK's sharing service tells a sharing of that kind ended unsuccessfully.
	/// </summary>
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
