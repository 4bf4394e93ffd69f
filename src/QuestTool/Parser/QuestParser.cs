/*
 * Turns JSON quest definitions into runtime quest and challenge objects. Parse asks
 * GetStoryQuestFromType for a story-quest subclass chosen by the integer "type" field. It then
 * fills the shared fields, reads optional fields only when fields.ContainsKey finds them, parses
 * three scenario graphs through ScenarioGraphParser and unpacks a bit-packed stat requirement.
 * ParseContextualQuest and ParsePersonalityStamp build a fixed type with no dispatch.
 * ParseChallenge dispatches through GetChallengeFromType and fills fields only when a challenge
 * class matched. Every member is static, works only on its JSON argument and keeps no state
 * between calls.
 */
using Assets.Source.Parser;
using Assets.Source.Type.Enum.Quest;
using Assets.Source.Type.Quest;
using Prisaro.Model;
using Json.Parser;
using QuestTool.Enum;
using QuestTool.Quest.PersonalityStamp;
using QuestTool.Type;
using System.Collections.Generic;
using UnityEngine;
using Assets.Source.Type.Quest.Contextual;
using Prisaro.Type.Enum;

namespace QuestTool.Parser
{
	public class QuestParser
	{
		public QuestParser ()
		{
		}

		/// <summary>
		/// Expects "type" to be one of the story types handled in GetStoryQuestFromType, because
		/// every later line writes to the object it returns. The order matters in one place: the
		/// quest giver must be created before endNpc is assigned to it.
		/// </summary>
		public static StoryQuest Parse(JSON serializedQuest)
		{
			// We first determine the type of quest
			StoryQuest quest = GetStoryQuestFromType(serializedQuest);

			// The rewards array needs at least three entries: index 0 is soft currency, 1 is hard
			// currency and 2 is an item id. Each reward list therefore holds exactly one element.
			int[] rewards = serializedQuest.ToArray<int>("rewards");

			// We then deserialize all other values
			quest.position = TypeDeserializer.DeserializeVector3(serializedQuest, "position");
			quest.uid = serializedQuest.ToInt("id");
			quest.softCurrencyRewards = new List<int> { rewards [0] };
			quest.hardCurrencyRewards = new List<int> { rewards [1] };
            quest.itemsIdRewards = new List<int> { rewards[2] };
            quest.mapId = serializedQuest.ToInt("mapId");

			// The following values are optional

			// Questgiver
			// If the quest has a prefab instead of a questgiver, we will set up an invisible questgiver which will have
			// no impact on the gameplay, but will still respect this parser's logic.
			if (serializedQuest.fields.ContainsKey ("prefab")) {
				// When a prefab key exists, "npc" and "npcState" are not read at all. The giver is
				// created with NONE and INVISIBLE, so later code can still rely on questGiver
				// being non-null.
				quest.questGiver = new QuestGiver(NPCEnum.NONE, NPCStateEnum.INVISIBLE);
			} else {
				quest.questGiver = new QuestGiver((NPCEnum)serializedQuest.ToInt ("npc"), (NPCStateEnum)serializedQuest.ToInt ("npcState"));
			}

			// Person who ends the quest.
			if (serializedQuest.fields.ContainsKey ("endNpc")) {
				// Only overrides the giver built just above, so this must stay after the
				// prefab/npc branch.
				quest.questGiver.endNpc = (NPCEnum)serializedQuest.ToInt ("endNpc");
			}

			// Marker
			quest.marker = serializedQuest.ToString ("marker");

			// Quest chaining, needed for reminders and for subsequent quests automatically causing other ones.
			quest.mainQuestId = quest.uid;

			// Mandatory quest
			quest.mandatoryQuest = serializedQuest.ToBoolean ("tutorial");
			quest.autoDisplay = serializedQuest.ToBoolean ("autoDisplay");
			quest.autoStart = serializedQuest.ToBoolean ("autoStart");

			// Synchronization //
			if(serializedQuest.fields.ContainsKey ("synchronized")) {
				// The older boolean form takes precedence over "syncMask". true gives OBJECTIVE |
				// STATE, and false gives OBJECTIVE alone, so objective sync is on either way.
				bool synchronizedState = serializedQuest.ToBoolean ("synchronized");
				if (synchronizedState) {
					quest.synchronized = QuestSyncEnum.OBJECTIVE | QuestSyncEnum.STATE;
				} else {
					quest.synchronized = QuestSyncEnum.OBJECTIVE;
				}
			}
			else
			{
				// The integer is cast straight to the flag enum, so whatever bits it holds pass
				// through as they are.
				quest.synchronized = (QuestSyncEnum) serializedQuest.ToInt("syncMask");
			}

			// PS Required
			quest.requirePSMask = serializedQuest.ToInt ("mask");

			quest.activityMask = serializedQuest.ToInt("activityMask");

			// Popup
			if (serializedQuest.fields.ContainsKey ("popup")) {
				// When "popup" is absent, popups keeps whatever default the quest type gives it.
				quest.popups = serializedQuest.ToInt ("popup");
			}

			// Rotation
			if (serializedQuest.fields.ContainsKey ("rotation")) {
				quest.rotation = TypeDeserializer.DeserializeQuaternion (serializedQuest, "rotation");
				// eulerAngles is derived from the parsed quaternion so the two stay consistent.
				// Both are left untouched when "rotation" is missing.
				quest.eulerAngles = quest.rotation.eulerAngles;
			}

			// Interruption
			if (serializedQuest.fields.ContainsKey ("interruptionTime")) {

				// The presence of "interruptionTime" alone switches interruption on. The zone
				// array must then also exist with at least three floats, read as x, y, z, and the
				// radius key is read too.
				float[] zoneValues = serializedQuest.ToArray<float> ("interruptionZone");

				quest.interruption = true;
				quest.interruptionTime = serializedQuest.ToFloat ("interruptionTime");
				quest.interruptionZoneRadius = serializedQuest.ToFloat ("interruptionZoneRadius");
				quest.interruptionZone = new Vector3 (zoneValues [0], zoneValues [1], zoneValues [2]);
			}

            // All three graphs are parsed unconditionally. Note that the main scenario comes from
            // the "startScenario" key.
            quest.preScenario = ScenarioGraphParser.Parse(serializedQuest.ToJSON("preScenario"));
            quest.postScenario = ScenarioGraphParser.Parse(serializedQuest.ToJSON("postScenario"));
			quest.scenario = ScenarioGraphParser.Parse (serializedQuest.ToJSON ("startScenario"));

			// Stat requirements to be able to display the quest.
			uint requirement = serializedQuest.ToUInt32 ("requirement");
			// The requirement packs one byte per stat: bits 0–7 are cuddly, 8–15 feisty and 16–23
			// zen, and anything above bit 23 is dropped. For example, 0x030201 (197121) gives
			// cuddly 1, feisty 2 and zen 3.
			uint cuddlyReq = requirement & 0x00FF;
			uint feistyReq = (requirement >> 8) & 0x0000FF;
			uint zenReq = (requirement >> 16) & 0x000000FF;
			quest.requirements = new StatRequirements ((int)cuddlyReq, (int)feistyReq, (int)zenReq);

			// leaveMapEnable is only read when teleportEnable exists, so the two flags are set
			// together or not at all.
			if (serializedQuest.fields.ContainsKey ("teleportEnable")) {
				quest.teleportEnable = serializedQuest.ToBoolean ("teleportEnable");
				quest.leaveMapEnable = serializedQuest.ToBoolean ("leaveMapEnable");
			}

			// Dialogs
			if (serializedQuest.fields.ContainsKey ("textFile")) {
				// Single-file form: textFiles gets one entry and reminder objectives come from
				// "objectives". reminderFiles, textKeys and textIndex stay unset in this branch.
				quest.textFiles = new List<string> ();
				quest.textFiles.Add(serializedQuest.ToString ("textFile"));
				quest.reminderObjectives = new List<string> ( serializedQuest.ToArray<string> ("objectives"));
			}
			else if (serializedQuest.fields.ContainsKey("textFiles")) {
				// Multi-file form, where the reminder objectives come from "reminderKey" instead
				// of "objectives". "textFile" wins if both keys are present.
				quest.reminderFiles = new List<string> (serializedQuest.ToArray<string> ("reminderFiles"));
				quest.textFiles = new List<string> (serializedQuest.ToArray<string> ("textFiles"));
				quest.reminderObjectives = new List<string> (serializedQuest.ToArray<string> ("reminderKey"));
				quest.textKeys = new List<string> (serializedQuest.ToArray<string> ("textKeys"));
				quest.textIndex = new List<string> (serializedQuest.ToArray<string> ("textIndex"));
			} else {
				// With no dialog keys, textFiles still ends up holding one empty string. On every
				// path this method returns, textFiles has at least one entry.
				quest.textFiles = new List<string> ();
				quest.textFiles.Add(string.Empty);
			}

			return quest;
		}

        /// <summary>
        /// Maps the "type" integer to a concrete story quest. Any other value, including the
        /// challenge types handled by GetChallengeFromType, leaves q null.
        /// </summary>
        private static StoryQuest GetStoryQuestFromType(JSON serializedQuest)
        {
            QuestType type = (QuestType)serializedQuest.ToInt("type");
            StoryQuest q = null;
            switch (type)
            {
                case QuestType.GO_TO:
                    q = new GotoStoryQuest();
                    break;
                case QuestType.RESCUE:
                    q = new RescueQuest();
                    break;
                case QuestType.HUNT:
                    q = new HuntStoryQuest();
                    break;
                case QuestType.PURSUIT:
                    q = new PursuitStoryQuest();
                    break;
                case QuestType.RACE:
                    q = new RaceStoryQuest();
                    break;
                case QuestType.SWITCH_BUTTON:
                    q = new SwitchButtonStoryQuest();
                    break;
                case QuestType.FOLLOW:
                    q = new FollowStoryQuest();
                    break;
                case QuestType.DELIVERY:
                    q = new DeliveryStoryQuest();
                    break;
                case QuestType.GATHER_INFO:
                    q = new GatherInfoStoryQuest();
                    break;
                case QuestType.SWITCH_MIRROR:
                    q = new SwitchMirrorStoryQuest();
                    break;
                case QuestType.SWITCH_SYMBOL:
                    q = new SwitchSymbolStoryQuest();
                    break;
                case QuestType.PHOTOGRAPH:
                    q = new PhotographStoryQuest();
                    break;
            }
            return q;
        }


        /// <summary>
        /// Every field is read unconditionally: there are no optional keys, no rewards and no
        /// dialog keys. The single "scenario" key fills the only graph.
        /// </summary>
        public static ContextualQuest ParseContextualQuest(JSON serializedQuest)
        {
            ContextualQuest ctxtQuest = new ContextualQuest();

            ctxtQuest.uid = serializedQuest.ToInt("id");

            ctxtQuest.title = serializedQuest.ToString("title");

            ctxtQuest.position = TypeDeserializer.DeserializeVector3(serializedQuest, "position");

            ctxtQuest.mapId = serializedQuest.ToInt("mapId");

            ctxtQuest.scenario = ScenarioGraphParser.Parse(serializedQuest.ToJSON("scenario"));

            ctxtQuest.applicationState = (ApplicationState)serializedQuest.ToInt("applicationState");

            ctxtQuest.mode = (ContextualQuestMode)serializedQuest.ToInt("mode");

            ctxtQuest.popupId = (PopUpNames)serializedQuest.ToInt("popupId");

            // Uses the same one-empty-string placeholder as the no-dialog branch in Parse, so
            // textFiles is never empty.
            ctxtQuest.textFiles = new List<string>();
            ctxtQuest.textFiles.Add(string.Empty);

            return ctxtQuest;
        }


		/// <summary>
		/// Parses the personality stamp.
		/// </summary>
		/// <returns>The personality stamp.</returns>
		/// <param name="serializedQuest">Serialized quest.</param>
		public static PersonalityStampQuest ParsePersonalityStamp ( JSON serializedQuest )
		{
			// Unlike Parse, the concrete class is fixed and "type" is only stored. Position and
			// rotation are read as raw float arrays instead of through TypeDeserializer.
			PersonalityStampQuest personalityStampQuest = new PersonalityStampQuest ();

			// The rotation array needs four floats in x, y, z, w order for the Quaternion
			// constructor. The position arrays need three floats each.
			float[] rotation = serializedQuest.ToArray<float> ("rotation");
			float[] position = serializedQuest.ToArray<float> ("position");
			float[] zonePosition = serializedQuest.ToArray<float> ("zonePosition");

			personalityStampQuest.uid = serializedQuest.ToInt ("id");
			personalityStampQuest.title = serializedQuest.ToString("title");
			personalityStampQuest.type = ( QuestType ) serializedQuest.ToInt ("type");
			personalityStampQuest.position = new Vector3 (position [0], position [1], position [2]);
			// eulerAngles is not derived here, unlike the rotation branch in Parse.
			personalityStampQuest.rotation = new Quaternion (rotation [0], rotation [1], rotation [2], rotation [3]);
			personalityStampQuest.mapId = serializedQuest.ToInt ("mapId");
			personalityStampQuest.marker = serializedQuest.ToString ("marker");

			// if prefab, then not visible
			if ( serializedQuest.fields.ContainsKey ("prefab") ) {
				personalityStampQuest.questGiver = new QuestGiver ( NPCEnum.NONE, NPCStateEnum.INVISIBLE );
			} else {
				personalityStampQuest.questGiver = new QuestGiver (( NPCEnum ) serializedQuest.ToInt ("npc"), ( NPCStateEnum ) serializedQuest.ToInt ("npcState"));
			}

			if ( serializedQuest.fields.ContainsKey ("endNpc") ) {
				personalityStampQuest.questGiver.endNpc = (NPCEnum) serializedQuest.ToInt ("endNpc");
			}

			// softCost, stamp, zoneSize and the zone position are all required keys in this
			// format.
			personalityStampQuest.softCost = serializedQuest.ToInt ("softCost");
			personalityStampQuest.stamp = ( PersonalityStampEnum ) serializedQuest.ToInt ("stamp");
			personalityStampQuest.zoneSize = serializedQuest.ToFloat ("zoneSize");
			personalityStampQuest.zonePosition = new Vector3 ( zonePosition [0], zonePosition [1], zonePosition [2]);
			personalityStampQuest.preScenario = ScenarioGraphParser.Parse ( serializedQuest.ToJSON ("preScenario" ));
			personalityStampQuest.postScenario =ScenarioGraphParser.Parse ( serializedQuest.ToJSON ("postScenario" ));
			personalityStampQuest.scenario = ScenarioGraphParser.Parse ( serializedQuest.ToJSON ("startScenario" ));

			// Dialogs
			if (serializedQuest.fields.ContainsKey ("textFile")) {
				personalityStampQuest.textFiles = new List<string> ();
				personalityStampQuest.reminderObjectives = new List<string> ( serializedQuest.ToArray<string> ("objectives"));
				personalityStampQuest.textFiles.Add(serializedQuest.ToString ("textFile"));
			}
			else if (serializedQuest.fields.ContainsKey("textFiles")) {
				personalityStampQuest.reminderFiles = new List<string>(serializedQuest.ToArray<string>("reminderFiles"));
				personalityStampQuest.textFiles = new List<string>(serializedQuest.ToArray<string>("textFiles"));
				personalityStampQuest.reminderObjectives = new List<string>(serializedQuest.ToArray<string>("reminderKey"));
				personalityStampQuest.textKeys = new List<string>(serializedQuest.ToArray<string>("textKeys"));
				personalityStampQuest.textIndex = new List<string>(serializedQuest.ToArray<string>("textIndex"));
			} else {
				personalityStampQuest.textFiles = new List<string> ();
				personalityStampQuest.textFiles.Add(string.Empty);
			}

			return personalityStampQuest;
		}

		/// <summary>
		/// Parses the challenge.
		/// </summary>
		/// <returns>The challenge.</returns>
		/// <param name="serializedChallenge">Serialized challenge.</param>
		public static AbstractChallenge ParseChallenge(JSON serializedChallenge)
		{
			// GetChallengeFromType returns null for a type it does not handle. In that case every
			// field assignment below is skipped and null is returned, so callers must check the
			// result.
			AbstractChallenge challenge = GetChallengeFromType ( serializedChallenge );

			if (challenge != null) {
				challenge.title = serializedChallenge.ToString ("title");
				challenge.uid = serializedChallenge.ToInt ("id");
				challenge.position = TypeDeserializer.DeserializeVector3 (serializedChallenge, "position");
				// The current best score always starts at 0 whatever the JSON holds. Only
				// bestPossibleScore comes from data.
				challenge.currentBestScore = 0;
				challenge.repeatTime = serializedChallenge.ToInt ("repeatTime");
				challenge.marker = serializedChallenge.ToString ("marker");
				// Starts empty; this parser never adds entries to it.
				challenge.texts = new Dictionary<string, string> ();

				// Optional values

				// A challenge usually won't have a rotation or initial state
				if (serializedChallenge.fields.ContainsKey ("rotation")) {
					challenge.rotation = TypeDeserializer.DeserializeQuaternion (serializedChallenge, "rotation");
					challenge.eulerAngles = challenge.rotation.eulerAngles;
				}

				// A challenge can have a best score
				if (serializedChallenge.fields.ContainsKey ("bestScore")) {
					challenge.bestPossibleScore = serializedChallenge.ToInt ("bestScore");
				}

				// PS Required
				if (serializedChallenge.fields.ContainsKey ("mask")) {
					challenge.requirePSMask = serializedChallenge.ToInt ("mask");
				}

				if (serializedChallenge.fields.ContainsKey ("scenario")) {
					challenge.scenario = ScenarioGraphParser.Parse (serializedChallenge.ToJSON ("scenario"));
				}

				// The array form takes precedence over the packed "requirement" integer. Its float
				// values are truncated by the int cast, so 2.7 becomes 2.
				if (serializedChallenge.fields.ContainsKey ("requirements")) {
					var array = serializedChallenge.ToArray<float>("requirements");
					challenge.requirements = new StatRequirements((int) array[0], (int) array[1], (int) array[2]);
				} else {
					// Same byte unpacking as in Parse: cuddly in the low byte, feisty in the next,
					// zen in the third.
					uint requirement = serializedChallenge.ToUInt32("requirement");
					uint cuddlyReq = requirement & 0x00FF;
					uint feistyReq = (requirement >> 8) & 0x0000FF;
					uint zenReq = (requirement >> 16) & 0x000000FF;
					challenge.requirements = new StatRequirements((int)cuddlyReq, (int)feistyReq, (int)zenReq);
				}

				if (serializedChallenge.fields.ContainsKey("initialState"))
				{
					challenge.initialState = (ChallengeInitialState)serializedChallenge.ToInt("initialState");
				}

				if (serializedChallenge.fields.ContainsKey("itemsRewards"))
				{
					// duration is only read when "itemsRewards" is present. The four lists are
					// taken as given, and their lengths are not checked against each other.
					challenge.duration = new List<float>(serializedChallenge.ToArray<float>("duration"));
					challenge.itemsIdRewards = new List<int>(serializedChallenge.ToArray<int>("itemsRewards"));
					challenge.softCurrencyRewards = new List<int>(serializedChallenge.ToArray<int>("softRewards"));
					challenge.hardCurrencyRewards = new List<int>(serializedChallenge.ToArray<int>("hardRewards"));
                }
				else
				{
					// The defaults hold four slots each, with -1 for no item and 0 currency.
					// duration is left unset on this path.
					challenge.itemsIdRewards = new List<int> { -1, -1, -1, -1 };
					challenge.softCurrencyRewards = new List<int> { 0, 0, 0, 0 };
					challenge.hardCurrencyRewards = new List<int> { 0, 0, 0, 0 };
                }

				// Dialogs
				if (serializedChallenge.fields.ContainsKey ("textFile")) {
					// Challenges take no reminder objectives or reminder files in either dialog
					// form. The fallback below again guarantees one entry in textFiles.
					challenge.textFiles = new List<string>();
					challenge.textFiles.Add(serializedChallenge.ToString ("textFile"));
				} else if (serializedChallenge.fields.ContainsKey("textFiles")) {
					challenge.textFiles = new List<string>(serializedChallenge.ToArray<string>("textFiles"));
					challenge.textKeys = new List<string>(serializedChallenge.ToArray<string>("textKeys"));
					challenge.textIndex = new List<string>(serializedChallenge.ToArray<string>("textIndex"));
				} else {
					challenge.textFiles = new List<string> ();
					challenge.textFiles.Add(string.Empty);
				}

			} // end of challenge null


			return challenge;
		}

		/// <summary>
		/// Public counterpart of GetStoryQuestFromType for challenge types. It returns null for
		/// every story quest type and any unknown value.
		/// </summary>
		public static AbstractChallenge GetChallengeFromType( JSON serializedChallenge) {
			QuestType type =  ( QuestType ) serializedChallenge.ToInt( "type" );

			switch(type) {
			case QuestType.CATCH_ME:
				return new CatchMeChallenge();
			case QuestType.TIME_ATTACK:
				return new TimeAttackChallenge();
			case QuestType.RUN_ARCADE:
				return new RunArcadeChallenge();
			case QuestType.COLLECT_SEQUENCE:
				return new CollectSequenceChallenge();
			case QuestType.COLLECT_FREE:
				return new CollectFreeChallenge();
			case QuestType.SEARCH_AND_RESCUE:
				return new RescueChallenge();
			case QuestType.FOLLOW_BIRD:
				return new FollowBirdChallenge ();
			case QuestType.HIKING:
				return new HikingChallenge ();
			}

			return null;
		}
	}
}
