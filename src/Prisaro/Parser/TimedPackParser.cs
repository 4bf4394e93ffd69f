/*
 * Reads the "timedPacks" array of a serialized JSON string into TimedPack objects, one per element
 * in array order. Most fields are read without a presence check; only startDate and quest are
 * optional, and both default to -1 when missing. Picture names become two-element arrays whose
 * second slot is an empty string. Each localized title is kept as a file name field plus a name
 * key field.
 */
using System.Collections.Generic;
using Json.Parser;
using UnityEngine;
using Prisaro.Type;

namespace Prisaro.Parser
{
    public class TimedPackParser : AbstractParser<TimedPack>
    {
        /// <summary>
        /// JSON field names of the root array and of each timed pack element.
        /// </summary>
        public static readonly string TIMED_PACK_ROOT               = "timedPacks";
        public static readonly string TIMED_PACK_ID                 = "id";
        public static readonly string TIMED_PACK_DURATION            = "duration";
        public static readonly string TIMED_PACK_START_DATE          = "startDate";
        public static readonly string TIMED_PACK_PRIORITY            = "priority";
        public static readonly string TIMED_PACK_ITEM_ID             = "itemPackId";
        public static readonly string TIMED_PACK_SALES               = "sales";
        public static readonly string TIMED_PACK_LARGE_PICTURE       = "largePicture";
        public static readonly string TIMED_PACK_SMALL_PICTURE       = "smallPicture";
        public static readonly string TIMED_PACK_IDENTIFIER          = "identifier";
        public static readonly string TIMED_PACK_QUEST_ID            = "quest";
        public static readonly string TIMED_PACK_LONG_TITLE_LOCALIZED_FILE      = "longTitleLocalizedFile";
        public static readonly string TIMED_PACK_LONG_TITLE_LOCALIZED_NAME      = "longTitleLocalizedName";
        public static readonly string TIMED_PACK_SHORT_TITLE_LOCALIZED_FILE     = "shortTitleLocalizedFile";
        public static readonly string TIMED_PACK_SHORT_TITLE_LOCALIZED_NAME     = "shortTitleLocalizedName";

        public static readonly string TIMED_PACK_SHOW_BONUS_PANEL = "showBonusPanel";

        public override List<TimedPack> Parse(string dataSerialized)
        {
            JSON json = new JSON();
            json.serialized = dataSerialized;

            List<TimedPack> timedPacks = new List<TimedPack>();

            List<JSON> jsonTimedPacks = new List<JSON>(json.ToArray<JSON>(TIMED_PACK_ROOT));
            // One variable is reused, but a fresh TimedPack is created on each pass, so the list
            // entries are separate objects.
            TimedPack timedPack = null;

            for (int i = 0; i < jsonTimedPacks.Count; i++)
            {
                timedPack = new TimedPack();
                timedPack.id                                 = jsonTimedPacks[i].ToUInt32(TIMED_PACK_ID);
                timedPack.duration                           = jsonTimedPacks[i].ToInt(TIMED_PACK_DURATION);
                // A value of -1 marks a pack with no startDate field; a present value is read as
                // an int.
                timedPack.startDate                          = jsonTimedPacks[i].fields.ContainsKey(TIMED_PACK_START_DATE) ? jsonTimedPacks[i].ToInt(TIMED_PACK_START_DATE) : -1;
                timedPack.priority                           = jsonTimedPacks[i].ToInt(TIMED_PACK_PRIORITY);
                timedPack.itemPackId                         = jsonTimedPacks[i].ToUInt32(TIMED_PACK_ITEM_ID);
                // The "sales" float is stored in the pourcent field.
                timedPack.pourcent                         = jsonTimedPacks[i].ToFloat(TIMED_PACK_SALES);
                timedPack.identifier                         = jsonTimedPacks[i].ToString(TIMED_PACK_IDENTIFIER);
                // As with startDate, an absent quest field gives -1.
                timedPack.questId                            = jsonTimedPacks[i].fields.ContainsKey(TIMED_PACK_QUEST_ID) ? jsonTimedPacks[i].ToInt(TIMED_PACK_QUEST_ID) : -1;
                // Only the first slot of each picture array is filled from JSON; the second slot
                // starts as string.Empty.
                timedPack.largePicture                       = new string[] { jsonTimedPacks[i].ToString(TIMED_PACK_LARGE_PICTURE), string.Empty };
                timedPack.smallPicture                       = new string[] { jsonTimedPacks[i].ToString(TIMED_PACK_SMALL_PICTURE), string.Empty };
                timedPack.longTitleLocalizedFileName         = jsonTimedPacks[i].ToString(TIMED_PACK_LONG_TITLE_LOCALIZED_FILE);
                timedPack.longTitleLocalizedNameKey          = jsonTimedPacks[i].ToString(TIMED_PACK_LONG_TITLE_LOCALIZED_NAME);
                timedPack.shortTitleLocalizedFileName        = jsonTimedPacks[i].ToString(TIMED_PACK_SHORT_TITLE_LOCALIZED_FILE);
                timedPack.shortTitleLocalizedNameKey         = jsonTimedPacks[i].ToString(TIMED_PACK_SHORT_TITLE_LOCALIZED_NAME);
                // Unlike startDate and quest, showBonusPanel is read without a presence check.
                timedPack.showBonusPanel = jsonTimedPacks[i].ToBoolean(TIMED_PACK_SHOW_BONUS_PANEL);
                timedPacks.Add(timedPack);
            }

            // An empty timedPacks array gives an empty list.
            return timedPacks;
        }
    }
}
