/*
 * Loads the skill point table text asset, parses its "levels" array of integers into a list and
 * then calls DoneWith for that asset path.
 */
using System.Collections.Generic;
using Json.Parser;
using UnityEngine;
using Prisaro.Type;
using Prisaro.Service;

namespace Prisaro.Parser
{
    public class SkillPointParser
    {
        public static readonly string JSON_SKILLPOINT_TABLE = "JSON/Horse/SkillpointTable";
        static readonly private string LEVELS = "levels";

        public static List<int> Load(LoadAssetService loadAssetService)
        {
            TextAsset asset = loadAssetService.LoadGameInfoTextAsset(JSON_SKILLPOINT_TABLE);
            List<int> horseCareSkillLevelsSkillPoints = Parse(new JSON() { serialized = asset.text });
            // DoneWith runs only after Parse has read asset.text.
            loadAssetService.DoneWith(JSON_SKILLPOINT_TABLE);

            return horseCareSkillLevelsSkillPoints;
        }

        public static List<int> Parse(JSON json)
        {
            // Copies the array into a new list, keeping the JSON order.
            return new List<int>(json.ToArray<int>(LEVELS));
        }
    }
}
