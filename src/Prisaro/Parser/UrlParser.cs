/*
 * Builds a dictionary from key to url out of the "link" array of a JSON object, with one entry per
 * element.
 */
using System.Collections.Generic;
using Json.Parser;

namespace Prisaro.Parser
{
    public class UrlParser
    {
        private static readonly string LINK = "link";
        private static readonly string URL = "url";
        private static readonly string KEY = "key";

        public static Dictionary<string, string> Parse(JSON json)
        {
            JSON[] links = json.ToArray<JSON>(LINK);
            Dictionary<string, string> urlDico = new Dictionary<string, string>();
            for (int i = 0; i < links.Length; i++)
            {
                // Dictionary.Add throws ArgumentException when two links share a key.
                urlDico.Add(links[i].ToString(KEY), links[i].ToString(URL));
            }

            return urlDico;
        }
    }
}
