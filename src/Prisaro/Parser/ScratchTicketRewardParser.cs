/*
 * Builds scratch ticket rewards from JSON. The list overload runs the single-element overload on
 * each entry in order and gathers the results, and the single overload reads the hard and soft
 * currency amounts as integers.
 */
using System.Collections.Generic;
using Json.Parser;
using Prisaro.Type;

namespace Prisaro.Parser
{
    public class ScratchTicketRewardParser
    {
        public static readonly string HARD_CURRENCY = "hard_currency";
        public static readonly string SOFT_CURRENCY = "soft_currency";

        public static List<ScratchTicketReward> Parse(List<JSON> serializedScratchTicketRewards)
        {
            List<ScratchTicketReward> scratchTicketRewards = new List<ScratchTicketReward>();
            ScratchTicketReward scratchTicketRewardTemp = null;

            // Entries are handled in list order, and a null result would be left out, so the
            // output can be shorter than the input.
            for (int i = 0; i < serializedScratchTicketRewards.Count; i++)
            {
                scratchTicketRewardTemp = Parse(serializedScratchTicketRewards[i]);
                if (scratchTicketRewardTemp != null)
                {
                    scratchTicketRewards.Add(scratchTicketRewardTemp);
                }
            }
            return scratchTicketRewards;
        }

        public static ScratchTicketReward Parse(JSON serializedScratchTicketReward)
        {
            // A new reward object is made on every call, so each entry gets its own instance.
            ScratchTicketReward scratchTicketReward = new ScratchTicketReward();
            scratchTicketReward.hardCurrency = serializedScratchTicketReward.ToInt(HARD_CURRENCY);
            scratchTicketReward.softCurrency = serializedScratchTicketReward.ToInt(SOFT_CURRENCY);

            return scratchTicketReward;
        }
    }
}
