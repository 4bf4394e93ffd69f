using Ownion.Context;
using Prisaro.Service;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// The game server: the network services.
	/// </summary>
	public class NetworkExtension : AbstractContextExtension
	{
		public override void BindExtensionServices()
		{
			RegisterService(new NetworkService());
		}
	}
}
