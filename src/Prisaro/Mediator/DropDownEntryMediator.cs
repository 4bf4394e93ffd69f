/*
 * Colours a drop-down entry's label by whether its Toggle is on. Initialize caches the Toggle and
 * the first child Text, subscribes to value changes and applies the colour once for the starting
 * state. Destroy removes every listener on the Toggle.
 */
using UnityEngine;
using Ownion.Mediator;
using Ownion.Event;
using UnityEngine.UI;
using Prisaro.Event;
using Ownion.Model;
using Prisaro.Model;
using Prisaro.Type;
using Avocadow.Type;
using Prisaro.Interface;

namespace Prisaro.Mediator
{
	[AddComponentMenu("Scripts/Prisaro/Mediator/GUI/Drop Down Entry")]
	[RequireComponent(typeof(Toggle))]
	public class DropDownEntryMediator : AbstractMediator
	{
		private Toggle _toggle;
		private Text _text;

        [SerializeField]
        private GameObject _icon;
        public GameObject icon
        {
            get { return _icon; }
        }

		public override void Initialize()
		{
			_toggle = GetComponent<Toggle>();
            _text = GetComponentInChildren<Text>();

            // The new value is ignored because OnValueChanged reads isOn itself, which lets the
            // same method serve the initial call below.
            _toggle.onValueChanged.AddListener((bool value) =>
            {
                OnValueChanged();
            });

            OnValueChanged();
        }

        public override void Destroy()
        {
            if (_toggle != null)
            {
                _toggle.onValueChanged.RemoveAllListeners();
            }
        }

        private void OnValueChanged()
        {
            if (_toggle.isOn)
            {
                _text.color = InventoryUIModel.TAB_TEXT_COLOR;
            }
            else
            {
                _text.color = InventoryUIModel.SELECTED_TAB_TEXT_COLOR;
            }
        }
	}
}
