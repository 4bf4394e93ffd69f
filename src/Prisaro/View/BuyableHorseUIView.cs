/*
 * Fills a horse shop entry's text fields: the name, a personality stamp value, and speed, jump and
 * stamina each paired with a maximum. The stamp value and the stat maximum both come from static
 * Horse lookups keyed by tier, so callers pass the tier rather than the limits.
 */
using UnityEngine;
using UnityEngine.UI;

using Prisaro.Type;

namespace Prisaro.View
{
    [AddComponentMenu("Scripts/Prisaro/View/BuyableHorseUIView")]
    public class BuyableHorseUIView : MonoBehaviour
    {

        [SerializeField]
        private Text _horseNameText;

        [SerializeField]
        private Text _speedText;

        [SerializeField]
        private Text _speedMaxText;

        [SerializeField]
        private Text _jumpText;

        [SerializeField]
        private Text _jumpMaxText;

        [SerializeField]
        private Text _staminaText;

        [SerializeField]
        private Text _staminaMaxText;

        [SerializeField]
        private Text _personalityStampText;

        public void SetBuyableHorseName(string horseName)
        {
            _horseNameText.text = horseName;
        }

        public void SetBuyableHorsePersonalityStamp(int tier)
        {
            _personalityStampText.text = Horse.GetMaxPersonalityStampFromTier(tier).ToString();
        }

        public void SetBuyableHorseStats(
            int tier,
            int speed,
            int jump,
            int stamina)
        {
            // One "/max" string is built once and shared by all three stats, so they always show
            // the same cap; for example, a tier whose cap is 100 shows speed 42 as "42" beside
            // "/100".
            string maxValueFormattedString = "/" + Horse.GetMaxStatFromTier(tier).ToString();
            _speedText.text = speed.ToString();
            _speedMaxText.text = maxValueFormattedString;
            _jumpText.text = jump.ToString();
            _jumpMaxText.text = maxValueFormattedString;
            _staminaText.text = stamina.ToString();
            _staminaMaxText.text = maxValueFormattedString;
        }
    }
}
