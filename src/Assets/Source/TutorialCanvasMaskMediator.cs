/*
 * Disables a canvas group while popups are open and limits raycasts to the tutorial's allowed UI
 * areas. Initialize gets the UI model and, when a canvas group is set, binds handlers to the popup
 * manager's appear and hide signals; Destroy unbinds them. Both handlers share a popup counter:
 * the group stops being interactable while the count is positive and becomes interactable again
 * when it returns to zero.
 */
using Ownion.Mediator;
using Prisaro.Model;
using UnityEngine;
using UIManager;

namespace Assets.Source
{
    public class TutorialCanvasMaskMediator : AbstractMediator, ICanvasRaycastFilter
    {
        public CanvasGroup canvasGroup;

        public bool ignoreBigPopup;

        public bool ignoreLockUI;

        private UIModel _tutorialModel;

        /// <summary>
        /// Shows add one and hides subtract one, so each counted show needs a matching hide for the
        /// count to return to zero.
        /// </summary>
        private int _numPopup;

        public TutorialCanvasMaskMediator() : base()
        {
        }

        public override void Initialize()
        {
            this._tutorialModel = base.GetModel<UIModel>();

            // With no canvas group, no handlers are bound and the counter never changes.
            if (this.canvasGroup != null)
            {
                PopupManager.instance.popupAppeared.Bind(PopupShownHandler);
                PopupManager.instance.popupHidden.Bind(PopupHiddenHandler);
            }

        }

        public override void Destroy()
        {
            if (this.canvasGroup != null)
            {
                PopupManager.instance.popupAppeared.Unbind(PopupShownHandler);
                PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
            }
        }

        private void PopupShownHandler(int viewId)
        {
            if (!this.ignoreBigPopup)
            {
                this._numPopup = this._numPopup + 1;
            }
            else
            {
                // Popups whose associated background id is 0, 3, 5 or 6 are not counted.
                int backgroundId = PopupManager.instance.GetView(viewId).GetAssociateBackground();

                if (backgroundId != 0 && backgroundId != 3 && backgroundId != 5 && backgroundId != 6)
                {
                    this._numPopup = this._numPopup + 1;
                }
            }            

            if (this._numPopup > 0)
            {
                canvasGroup.interactable = false;
            }
        }

        private void PopupHiddenHandler(int viewId)
        {
            if (!this.ignoreBigPopup)
            {
                this._numPopup = this._numPopup - 1;
            }
            else
            {
                int backgroundId = PopupManager.instance.GetView(viewId).GetAssociateBackground();

                // Uses the same id test as PopupShownHandler so that each hide undoes its matching
                // show.
                if (backgroundId != 0 && backgroundId != 3 && backgroundId != 5 && backgroundId != 6)
                {
                    this._numPopup = this._numPopup - 1;
                }
            }

            // Two shows then two hides give counts 1, 2, 1, 0, so the group is re-enabled only on
            // the last hide.
            if (this._numPopup == 0)
            {
                canvasGroup.interactable = true;
            }
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // A missing model or a missing list lets every raycast through.
            if(this._tutorialModel == null || this._tutorialModel.onlyActivableUIPart == null || this.ignoreLockUI)
            {
                return true;
            }

            // The first rectangle that contains the point accepts the raycast; an empty list
            // rejects every raycast.
            for (int i = 0; i < this._tutorialModel.onlyActivableUIPart.Count; ++i)
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(this._tutorialModel.onlyActivableUIPart[i], sp, eventCamera))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
