using Ownion.Context;
using Prisaro.Service;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// Plugs sharing on the social networks into a context: the SDK's sharing wrapper and the game's sharing.
	/// </summary>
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
