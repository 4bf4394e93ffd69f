using System.Collections.Generic;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class DebugLogOnServerController : AbstractController
	{
		public static readonly string LOG = "log";

		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			Dictionary<string, string> args = new Dictionary<string, string>();
			args[LOG] = GetEvent<MVCEvent<string>>().content;
			_networkService.SendRequest(NetworkRouteName.DEBUG_LOG, args);
		}
	}
}
