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
