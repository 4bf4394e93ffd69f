/*
 * A popup with two extra buttons. Hide disposes the inherited cancel and validate signals and
 * drops the buttons' script-added listeners before the standard hide runs.
 */
using UnityEngine.UI;
using UnityEngine.Events;

namespace Prisaro.View
{
    public class RatingGamePopup : StandardPopup
    {
        public Button blockPopupButton;
        public Button feedbackButton;

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            cancelSignal.Dispose();
            validateSignal.Dispose();

            blockPopupButton.onClick.RemoveAllListeners();
            feedbackButton.onClick.RemoveAllListeners();

            base.Hide();
        }
    }
}
