/*
 * Loads the timed pack catalogue into TimedPackModel once the player has progressed far enough,
 * and records a player pack carried by the triggering event. Execute returns early if the model is
 * already READY, or if storyQuestId is below the unlock quest from game settings. Otherwise it
 * parses the bundled text asset, adds the event's pack id and end date when the event has JSON
 * content, and marks the model READY so later runs do nothing.
 */
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Log;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Parser;
using Prisaro.Type;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializeTimedPackController : AbstractController
	{
		private TimedPackModel _timedPackModel;
		private LoadAssetService _loadAssetService;
		private UserModel _userModel;

		public InitializeTimedPackController()
		{

		}

		public override void CreationComplete()
		{
			_timedPackModel = GetModel<TimedPackModel>();
			_loadAssetService = GetService<LoadAssetService>();
			_userModel = GetModel<UserModel>();

		}

		public override void Execute()
		{
			if (_timedPackModel.state == ModelState.READY)
				return;
			// E.g. with an unlock quest of 10, a storyQuestId of 9 returns here and 10 continues.
			if (_userModel.storyQuestId < GameSettingsParser.GetInt(GameSettingsParser.FIELD_TIMED_PACK_UNLOCK_QUEST, _loadAssetService))
				return;
			TimedPackParser timedPackParser = new TimedPackParser();
			TextAsset timedPackText = _loadAssetService.LoadTextAsset(LoadAssetService.GAMEINFO_ASSETBUNDLE, TimedPackModel.TIMED_PACK_ASSETBUNDLE_NAME);
			_timedPackModel.InitializeTimedPack(timedPackParser.Parse(timedPackText.text));
			MVCEvent<JSON> jsonEvent = (MVCEvent<JSON>)evt;
			if (jsonEvent != null && jsonEvent.content != null)
			{
				uint timedPackId = jsonEvent.content.ToUInt32(TimedPack.TIMED_PACK_ID);
				int endDate = jsonEvent.content.ToInt(TimedPack.END_DATE);
				_timedPackModel.AddPlayerTimedPack(timedPackId, endDate);
			}
			// Set only after parsing and adding the pack, so an early return above leaves the
			// model not READY and a later run can try again.
			_timedPackModel.state = ModelState.READY;
		}

		public override void Reset()
		{
		}
	}
}
