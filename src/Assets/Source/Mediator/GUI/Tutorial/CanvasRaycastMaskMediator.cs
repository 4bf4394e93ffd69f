/*
 * Registers this component's UI rectangle or its list of mask rectangles with the UI model under
 * one interactive id. The two are exclusive: a non-empty mask list takes precedence, and the
 * single rectangle is registered only when the list is empty.
 */
using Ownion.Mediator;
using Prisaro.Model;
using UnityEngine;
using Assets.Source.Type.Enum;
using System.Collections.Generic;

namespace Assets.Source.Mediator.GUI.Tutorial
{
    public class CanvasRaycastMaskMediator : AbstractMediator
    {
        public RectTransform rectTransform;
        public InteractiveUIEnum interactiveId = InteractiveUIEnum.NONE;

        public List<RectTransform> masks = new List<RectTransform>();

        public CanvasRaycastMaskMediator() : base()
        {

        }

        public override void Initialize()
        {
            UIModel tutorialModel = base.GetModel<UIModel>();
            // The rectangle is registered only when no masks are set. It also needs the model and
            // the rectangle to be present.
            if (tutorialModel != null && this.rectTransform != null && this.masks.Count == 0)
            {
                tutorialModel.RegisterUIPart(this.interactiveId, this.rectTransform);
            }

            if (tutorialModel != null && masks.Count > 0)
            {
                tutorialModel.RegisterUIMask(this.interactiveId, this.masks);
            }
        }
    }
}
