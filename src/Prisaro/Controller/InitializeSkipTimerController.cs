using Json.Parser;
using Ownion.Controller;
using Ownion.Type;
using UnityEngine;

namespace Prisaro.Controller
{
	/// <summary>
	/// Sets what skipping a timer costs (seconds of timer one hard currency skips) from the game's data.
	/// </summary>
	public class InitializeSkipTimerController : AbstractController
	{
		public static readonly string SKIP_TIMER_ASSET_NAME = "JSON/SkipTimer";
		private static readonly string SECONDS_PER_HARD_CURRENCY = "seconds_per_hard_currency";

		public override void Execute()
		{
			TextAsset asset = Resources.Load<TextAsset>(SKIP_TIMER_ASSET_NAME);
			JSON json = new JSON();
			json.serialized = asset.text;
			SkipTimer.secondsPerHardCurrency = json.ToInt(SECONDS_PER_HARD_CURRENCY);
		}
	}
}
