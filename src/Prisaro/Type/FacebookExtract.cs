/*
 * Holds one player's data as plain public fields: federated id, name, numeric id, horse count and
 * last login time.
 */
using System;
using UnityEngine;

namespace Prisaro.Type
{
    public class FacebookExtract
    {
        public string federatedId = string.Empty;
        public string playerName = string.Empty;
        public int playerId;
        public int horseCount;
        public DateTime lastLogin = default(DateTime);

        public FacebookExtract()
        {
            
        }
    }
}
