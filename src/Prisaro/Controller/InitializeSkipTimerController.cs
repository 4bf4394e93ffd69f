using Ownion.Controller;
using Ownion.Type;
using Prisaro.Parser;
using Prisaro.Service;

namespace Prisaro.Controller
{
	/// <summary>
	/// Sets what skipping a timer costs (seconds of timer one hard currency skips) from the game's settings.
	/// </summary>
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
