using Json.Parser;
using Prisaro.Service;

namespace Prisaro.Parser
{
	public class GameSettingsParser
	{
		public static readonly string GAME_SETTINGS_ASSET_NAME = "JSON/GameSettings";

		public static readonly string FIELD_METRIC_SYNC = "metric_sync";
		public static readonly string FIELD_HORSE_SKILL_SYNC = "horse_skill_sync";
		public static readonly string FIELD_SKILLPOINTS_PER_JUMP_FOR_SPEED = "skillpoints_per_jump_for_speed";
		public static readonly string FIELD_SKILLPOINTS_PER_JUMP_FOR_JUMP = "skillpoints_per_jump_for_jump";
		public static readonly string FIELD_SKILLPOINTS_PER_JUMP_FOR_STAMINA = "skillpoints_per_jump_for_stamina";
		public static readonly string FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_SPEED = "skillpoints_per_running_duration_for_speed";
		public static readonly string FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_JUMP = "skillpoints_per_running_duration_for_jump";
		public static readonly string FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_STAMINA = "skillpoints_per_running_duration_for_stamina";
		public static readonly string FIELD_SKILLPOINTS_RUNNING_DURATION = "skillpoints_running_duration";
		public static readonly string FIELD_TRAINER_PURCHASE_COST = "trainer_purchase_cost";
		public static readonly string FIELD_CYCLIC_SHOP_REFRESH_PRICE = "cyclic_shop_refresh_price";
		public static readonly string FIELD_CYCLIC_SHOP_UNLOCK_PRICE = "cyclic_shop_unlock_price";
		public static readonly string FIELD_SKIP_TIMER_SECONDS_PER_HARD_CURRENCY = "skip_timer_seconds_per_hard_currency";
		public static readonly string FIELD_TELEPORT_SOFT_CURRENCY_COST = "teleport_soft_currency_cost";
		public static readonly string FIELD_TIMED_PACK_UNLOCK_QUEST = "timed_pack_unlock_quest";
		public static readonly string FIELD_TRAINING_SKILLPOINT_COST = "training_skillpoint_cost";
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
