/*
 * Turns four button clicks into four boolean signals. Two send the wished item, from the inventory
 * or from the store; the other two browse the inventory or the store for another item. Each click
 * fires its signal with true, and listeners subscribe through the read-only properties. Hide
 * disposes all four signals before handing over to the standard hide sequence.
 */
using Prisaro.Type.Enum;
using UnityEngine;
using Signal;
using UnityEngine.UI;
using Prisaro.Asset;

namespace Prisaro.View
{ 
    public class SendGiftPopup : StandardPopup
    {
        #region Signals
        private Signal<bool> _sendWishedItemFromInventory = new Signal<bool>();
        private Signal<bool> _sendWishedItemFromStore = new Signal<bool>();
        private Signal<bool> _showInventory = new Signal<bool>();
        private Signal<bool> _showStore = new Signal<bool>();

        public Signal<bool> sendWishedItemFromInventory
        {
            get { return _sendWishedItemFromInventory; }
        }

        public Signal<bool> sendWishedItemFromStore
        {
            get { return _sendWishedItemFromStore; }
        }

        public Signal<bool> showInventory
        {
            get { return _showInventory; }
        }

        public Signal<bool> showStore
        {
            get { return _showStore; }
        }
        #endregion

        public SendGiftPopup()
        {

        }

        public void OnClickWishedItemFromInventory()
        {
            _sendWishedItemFromInventory.Execute(true);
        }

        public void OnClickWishedItemFromStore()
        {
            _sendWishedItemFromStore.Execute(true);
        }

        public void OnClickOtherItemFromInventory()
        {
            _showInventory.Execute(true);
        }

        public void OnClickOtherItemFromStore()
        {
            _showStore.Execute(true);
        }

        public override void Hide()
        {
            // The signals are disposed here, on every hide, not when the object is destroyed.
            _sendWishedItemFromInventory.Dispose();
            _sendWishedItemFromStore.Dispose();
            _showInventory.Dispose();
            _showStore.Dispose();

            base.Hide();
        }
    }
}
