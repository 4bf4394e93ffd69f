/*
 * The view for a time-limited pack offer: title, image, power-up and super power-up counts, a sale
 * price with the undiscounted price and discount percentage, a countdown and a bonus panel. Item
 * rows are not filled here. Start gathers the TimedPackItemUI on each child of the item root and
 * exposes them through packItemUIs. The translation assets are only stored and handed out through
 * the read-only properties.
 */
using Prisaro.Type;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{

    public class TimedPackPopup : StandardPopup
    {
        [SerializeField]
        private Text _timedPackTitleText;
        [SerializeField]
        private Image _timedPackImage;
        [SerializeField]
        private Text _powerUpCountText;
        [SerializeField]
        private Text _superPowerUpCountText;
        [SerializeField]
        private Text _priceText;
        [SerializeField]
        private Text _pourcentageText;
        [SerializeField]
        private Text _originalPriceText;

        [SerializeField]
        private Text _packTimerText;
        [SerializeField]
        private Transform _timedPackItemUIRoot;
        [SerializeField]
        private GameObject _bonusPannelRoot;
        [Space]
        [SerializeField]
        private Asset.ItemSubCategoryTranslations _itemSubCategoryTranslations;
        [SerializeField]
        private Asset.ItemMainCategoryTranslations _itemMainCategoryTranslations;

        [Header("Equus Translation Tuple")]
        [SerializeField]
        private OwnionLang.Type.TranslationTuple _equusTranslationTuple;

        [Header("Gems Translation Tuple")]
        [SerializeField]
        private OwnionLang.Type.TranslationTuple _gemsTranslationTuple;

        private List<TimedPackItemUI> _timedPackItemUIs = new List<TimedPackItemUI>();

        public Asset.ItemMainCategoryTranslations itemMainCategoryTranslations
        {
            get
            {
                return _itemMainCategoryTranslations;
            }
        }

        public Asset.ItemSubCategoryTranslations itemSubCategoryTranslations
        {
            get
            {
                return _itemSubCategoryTranslations;
            }
        }

        public OwnionLang.Type.TranslationTuple equusTranslatationTuple
        {
            get
            {
                return _equusTranslationTuple;
            }
        }

        public OwnionLang.Type.TranslationTuple gemsTranslationTuple
        {
            get
            {
                return _gemsTranslationTuple;
            }
        }

        public override void Start()
        {
            // Runs before base.Start. The list gets one entry per direct child of the root, in
            // hierarchy order.
            for (int i = 0, count = _timedPackItemUIRoot.childCount; i < count; ++i)
            {
                _timedPackItemUIs.Add(_timedPackItemUIRoot.GetChild(i).GetComponent<TimedPackItemUI>());
            }

            base.Start();
        }

        public List<TimedPackItemUI> packItemUIs
        {
            get
            {
                return _timedPackItemUIs;
            }
        }
        public void UpdatePowerUp(uint powerUpQuantity, uint superPowerUpQuantity)
        {
            // Counts are shown with an "x " prefix, for example "x 3".
            _powerUpCountText.text = string.Format("x {0}", powerUpQuantity);
            _superPowerUpCountText.text = string.Format("x {0}", superPowerUpQuantity);
        }

        public void UpdatePrice(Type.Price price, float pourcent)
        {
            // Undoes the discount: a 4.99 price at pourcent 0.25 gives 4.99 / 0.75 ≈ 6.65 before
            // StringFormatter rounds it.
            float originalPrice = price.realCurrency / (1.0f - pourcent);
            // Matches the digits of the formatted price, such as "4.99" in "$4.99". Replacing
            // every match keeps the currency symbol and layout while the rounded original price is
            // swapped in.
            System.Text.RegularExpressions.Regex numberPattern = new System.Text.RegularExpressions.Regex(@"\d+[\.,]*\d*");

            _originalPriceText.text = numberPattern.Replace(price.formattedRealCurrency, UIManager.StringFormatter.GetFormatedRoundPrice(originalPrice, 0.05f));
            _priceText.text = price.formattedRealCurrency;
            // The fraction becomes a whole percent, so 0.25 shows as "25%".
            _pourcentageText.text = string.Format("{0}%", Mathf.RoundToInt(pourcent * 100.0f).ToString());
        }

        public void UpdateTimer(int seconds)
        {
            _packTimerText.text = UIManager.StringFormatter.GetShortFormatedTime(seconds);
        }

        public void SetInteractable(bool enable)
        {
            // Enables or disables both inherited buttons together.
            validationButton.interactable = enable;
            cancelButton.interactable = enable;
        }

        public void SetBonusPanelVisibility(bool enable)
        {
            _bonusPannelRoot.SetActive(enable);
        }

        public void SetTitle(string title)
        {
            // ToUpper follows the current culture's casing rules.
            this._timedPackTitleText.text = title.ToUpper();
        }

        public void SetImage(Sprite sprite)
        {
            this._timedPackImage.sprite = sprite;
        }

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
        }
    }
}
