using Ownion.Context;
using Prisaro.Service;

namespace Prisaro.Context.Extension
{
	public class NetworkExtension : AbstractContextExtension
	{
		public override void BindExtensionServices()
		{
			RegisterService(new NetworkService());
		}
	}
}
