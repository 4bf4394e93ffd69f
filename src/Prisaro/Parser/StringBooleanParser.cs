/*
 * Reads a JSON field as a boolean, and falls back to reading it as an integer string when the
 * direct boolean conversion throws FormatException.
 */
using System;
using UnityEngine;
using Json.Parser;

namespace Prisaro.Parser
{
    public class StringBooleanParser
    {
        public static bool ParseField(JSON json, string fieldName)
        {
            bool result = false;
            try
            {
                result = json.ToBoolean(fieldName);
            }
            // if true and false are integers in database
            catch (FormatException)
            {
                string tempAsString = json.ToString(fieldName);

                // A non-numeric string makes int.Parse throw out of this method. For numbers, zero
                // gives false and any other value gives true.
                int tempAsInt = int.Parse(tempAsString);

                return Convert.ToBoolean(tempAsInt);
            }
            return result;
        }
    }
}
