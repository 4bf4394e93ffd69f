/*
 * Adds nothing to PopupGenericBackground; it only supplies a distinct component type.
 */
using UnityEngine;

using UIManager.UIManager.Popup;

public class SendGiftFullBackgroundPopup :  PopupGenericBackground
{
}
