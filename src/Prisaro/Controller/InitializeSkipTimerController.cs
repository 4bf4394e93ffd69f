using Ownion.Controller;
using Ownion.Type;
using Prisaro.Parser;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class InitializeSkipTimerController : AbstractController
	{
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			SkipTimer.secondsPerHardCurrency = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKIP_TIMER_SECONDS_PER_HARD_CURRENCY, _loadAssetService);
		}
	}
}
