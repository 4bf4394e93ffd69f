using Json.Parser;
using Prisaro.Service;

namespace Prisaro.Parser
{
	/// <summary>
	/// The game's settings (JSON/GameSettings in the game's data, one field a setting), read once.
	/// </summary>
	public class GameSettingsParser
	{
		public static readonly string GAME_SETTINGS_ASSET_NAME = "JSON/GameSettings";

		/// <summary>Seconds between two saves of the player's metrics.</summary>
		public static readonly string FIELD_METRIC_SYNC = "metric_sync";
		/// <summary>Hard currency a new trainer costs.</summary>
		public static readonly string FIELD_TRAINER_PURCHASE_COST = "trainer_purchase_cost";
		/// <summary>Hard currency a new offer of the cyclic shop costs.</summary>
		public static readonly string FIELD_CYCLIC_SHOP_REFRESH_PRICE = "cyclic_shop_refresh_price";
		/// <summary>Hard currency unlocking the next slot of the cyclic shop costs.</summary>
		public static readonly string FIELD_CYCLIC_SHOP_UNLOCK_PRICE = "cyclic_shop_unlock_price";
		/// <summary>Seconds of a timer that one hard currency skips.</summary>
		public static readonly string FIELD_SKIP_TIMER_SECONDS_PER_HARD_CURRENCY = "skip_timer_seconds_per_hard_currency";
		/// <summary>The story quest from which the timed packs are offered.</summary>
		public static readonly string FIELD_TIMED_PACK_UNLOCK_QUEST = "timed_pack_unlock_quest";
		/// <summary>Soft currency a skill point of training costs.</summary>
		public static readonly string FIELD_TRAINING_SKILLPOINT_COST = "training_skillpoint_cost";
		/// <summary>Seconds a skill point of training takes.</summary>
		public static readonly string FIELD_TRAINING_SKILLPOINT_DURATION = "training_skillpoint_duration";

		private static JSON _settings;

		public static int GetInt(string field, LoadAssetService loadAssetService)
		{
			return Load(loadAssetService).ToInt(field);
		}

		public static float GetFloat(string field, LoadAssetService loadAssetService)
		{
			return Load(loadAssetService).ToFloat(field);
		}

		private static JSON Load(LoadAssetService loadAssetService)
		{
			if (_settings == null)
			{
				JSON settings = new JSON();
				settings.serialized = loadAssetService.LoadGameInfoTextAsset(GAME_SETTINGS_ASSET_NAME).text;
				_settings = settings;
			}
			return _settings;
		}
	}
}
