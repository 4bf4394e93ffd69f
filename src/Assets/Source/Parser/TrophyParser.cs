/*
 * Turns a serialized JSON document into a list of trophies, reading the array under "trophies" and
 * building one trophy per element in array order. Each element must supply id, value, metric_id,
 * name, description and metric_name, while action_count may be absent.
 */
using System;
using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type.Enum;

namespace Assets.Source.Parser
{
    public class TrophyParser
    {
        /// <summary>
        /// JSON field names read from the document root and from each trophy element.
        /// </summary>
        private static readonly string TROPHIES = "trophies";
        private static readonly string ID = "id";
        private static readonly string METRIC_ID = "metric_id";
        private static readonly string ACTION_COUNT = "action_count";
        private static readonly string VALUE = "value";
        private static readonly string NAME = "name";
        private static readonly string DESCRIPTION = "description";
        private static readonly string METRIC_NAME = "metric_name";

        public List<Assets.Source.Type.Trophy> Parse(string dataSerialized)
        {
            JSON json = new JSON();
            json.serialized = dataSerialized;

            List<Assets.Source.Type.Trophy> trophies = new List<Assets.Source.Type.Trophy>();

            JSON[] jsonTrophies = json.ToArray<JSON>(TROPHIES);
            foreach (JSON jsonTrophy in jsonTrophies)
            {
                // A missing action_count counts as 1, and metric_id is cast straight to
                // MetricEnum, so its integer is passed on without a range check.
                Assets.Source.Type.Trophy trophy = new Assets.Source.Type.Trophy(jsonTrophy.ToInt(ID),
                                              jsonTrophy.fields.ContainsKey(ACTION_COUNT) ? jsonTrophy.ToInt(ACTION_COUNT) : 1,
                                              jsonTrophy.ToFloat(VALUE),
                                              (MetricEnum)jsonTrophy.ToInt(METRIC_ID),
                                              jsonTrophy.ToString(NAME),
                                              jsonTrophy.ToString(DESCRIPTION),
                                              jsonTrophy.ToString(METRIC_NAME));
                trophies.Add(trophy);
            }

            // An empty trophies array yields an empty list, not null.
            return trophies;
        }
    }
}
