/*
 * Parses a serialized JSON string and returns its "levels" integer array as a list in the same
 * order.
 */
using System.Collections.Generic;
using Json.Parser;
using UnityEngine;
using Prisaro.Type;

namespace Prisaro.Parser
{
    public class SkillPointThresholdParser
    {
        private const string LEVELS = "levels";

        public static List<int> Parse(string dataSerialized)
        {
            JSON json = new JSON() { serialized = dataSerialized };

            // Retrieve Skill point numbers per skill point level
            return new List<int>(json.ToArray<int>(LEVELS));
        }
    }
}
