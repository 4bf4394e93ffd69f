using Ownion.Context;
using Prisaro.Service;

namespace Prisaro.Context.Extension
{
	public class SocialShareExtension : AbstractContextExtension
	{
		public SocialShareExtension() : base()
		{
		}

		public override void BindExtensionServices()
		{
			this.RegisterService(new MSDKSocialShareService());
			this.RegisterService(new PrisaroSocialShareService());
		}
	}
}
