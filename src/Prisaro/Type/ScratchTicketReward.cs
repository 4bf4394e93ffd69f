/*
 * Plain data holder for the soft and hard currency amounts a scratch ticket grants.
 */
using System;
using Avocadow.Type;
using UnityEngine;

namespace Prisaro.Type
{
    public class ScratchTicketReward
    {
        public int softCurrency;
        public int hardCurrency;

        public ScratchTicketReward()
        {

        }
    }
}
