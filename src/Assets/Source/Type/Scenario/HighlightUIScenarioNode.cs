/*
 * Highlights one interactive UI part for a tutorial step by attaching shared arrow, info and halo
 * overlays to it. Execute caches the UI and language models, then draws the highlight at once or,
 * if the part is not registered yet, waits on UIModel's part-added signal until it appears.
 * DisplayHighlight parents each enabled overlay under the part's RectTransform, sizes and scales
 * it, fills the arrow labels from translation tuples and then reports outcome 0. Clean drops the
 * pending subscription if the part never showed up.
 */
using System;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using Assets.Source.View.Tutorial;
using Assets.Source.Type.Enum;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using OwnionLang.Model;
using UnityEngine;
using UIManager;
using QuestTool.Type;
using Prisaro.Enum;
using OwnionLang.Type;

namespace Assets.Source.Type.Scenario
{
    public class HighlightUIScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        /// <summary>
        /// The part must be registered in UIModel before DisplayHighlight can look up its
        /// RectTransform.
        /// </summary>
        public Assets.Source.Type.Enum.InteractiveUIEnum highlightElement = Assets.Source.Type.Enum.InteractiveUIEnum.NONE;
        public bool                                  arrow;
        /// <summary>
        /// Its integer value drives three things in DisplayHighlight: the edge the arrow sits on,
        /// its rotation in 45-degree steps and whether the normal or mirrored labels are shown.
        /// </summary>
        public Prisaro.Enum.DirectionEnum                     arrowDirection = Prisaro.Enum.DirectionEnum.RIGHT;
        public bool                                  info;
        public bool                                  halo;
        /// <summary>
        /// File and key pair resolved through LangModel into the arrow's main title; the subtitle
        /// tuple is read only when enableArrowSubTitle is set.
        /// </summary>
        public OwnionLang.Type.TranslationTuple              titleTuple     = new OwnionLang.Type.TranslationTuple();
        public OwnionLang.Type.TranslationTuple              subTitleTuple  = new OwnionLang.Type.TranslationTuple();
        public bool                                  enableArrowSubTitle;
        private int                 _nodeId         = -1;
        private LangModel            _langModel;
        private UIModel             _uiModel;

        #region ----><---- Static Functions ------------------------------------

        public static Nodable Create ()
        {
            HighlightUIScenarioNode node = new HighlightUIScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.HIGHTLIGHT_UI;
            return nodable;
        }

        #endregion

        #region ----><---- Constructors -----------------------------------

        public HighlightUIScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.HIGHTLIGHT_UI;
        }

		#endregion


        #region ----><---- Public & Protected Functions -------------------------

        /// <summary>
        /// The models are kept on the node because DisplayHighlight may run later from the signal
        /// handler, after Execute has returned.
        /// </summary>
        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
            this._uiModel   = service.GetModel<UIModel>();
           _langModel       = service.GetModel<LangModel>();
            this._nodeId    = nodeId;
            
            if (this._uiModel.UIPartExists(this.highlightElement))
            {
                this.DisplayHighlight();
            }
            else
            {
                // No outcome is reported in this branch; the scenario stays on this node until the
                // part is added and the handler draws the highlight.
                this._uiModel.interactivePartAdded.Bind(this.InteractiveUIAddedHandler);
            }
        }

        private void InteractiveUIAddedHandler (InteractiveUIEnum ui)
        {
            // Other parts added meanwhile are ignored, so the subscription stays live until the
            // matching part arrives.
            if (ui == this.highlightElement)
            {
                this.DisplayHighlight();
                // Unbinding after drawing stops a second registration of the same part from adding
                // the overlays again.
                this._uiModel.interactivePartAdded.Unbind(this.InteractiveUIAddedHandler);
            }
        }

        private void DisplayHighlight ()
        {
            RectTransform rect = this._uiModel.GetUIPart(this.highlightElement);
            // Climbs from the part's parent to the topmost ancestor that still has a
            // RectTransform, stopping at the first parent without one or at the scene root.
            RectTransform rectParent = rect.parent.GetComponent<RectTransform>();
            while (rectParent.parent != null && rectParent.parent.GetComponent<RectTransform>() != null)
                rectParent = rectParent.parent.GetComponent<RectTransform>();

            Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rectParent, rect);

            //Arrow
            if (this.arrow)
            {
                int dirInt = (int) this.arrowDirection;
                // The arrow is a shared unique UI part, so showing it here moves that single
                // instance onto this element.
                RectTransform arrow = UniqueUIPartManager.instance.ShowUniqueRectTransform((uint) UniqueRectTransformsUIPart.ARROW);
                Vector2 currentPos = new Vector2();
                // The checks combine into an offset of half the part's sizeDelta per axis; for a
                // 200 by 80 part and TOP_RIGHT the first check sets y to -40 and the last sets x
                // to 100, giving (100, -40), while a direction matching none keeps (0, 0).
                if (dirInt == (int) Prisaro.Enum.DirectionEnum.TOP || dirInt == (int) Prisaro.Enum.DirectionEnum.TOP_LEFT || dirInt == (int) Prisaro.Enum.DirectionEnum.TOP_RIGHT)
                    currentPos.y = 0 - rect.sizeDelta.y / 2;

                if (dirInt == (int) Prisaro.Enum.DirectionEnum.TOP_LEFT || dirInt == (int) Prisaro.Enum.DirectionEnum.LEFT || dirInt == (int) Prisaro.Enum.DirectionEnum.BOTTOM_LEFT)
                    currentPos.x = 0 - rect.sizeDelta.x / 2;
                
                if (dirInt == (int) Prisaro.Enum.DirectionEnum.BOTTOM_RIGHT || dirInt == (int) Prisaro.Enum.DirectionEnum.BOTTOM || dirInt == (int) Prisaro.Enum.DirectionEnum.BOTTOM_LEFT)
                    currentPos.y = rect.sizeDelta.y / 2;
                
                if (dirInt == (int) Prisaro.Enum.DirectionEnum.BOTTOM_RIGHT || dirInt == (int) Prisaro.Enum.DirectionEnum.RIGHT || dirInt == (int) Prisaro.Enum.DirectionEnum.TOP_RIGHT)
                    currentPos.x = rect.sizeDelta.x / 2;
            
                arrow.SetParent(rect);
                arrow.sizeDelta = new Vector2(100, 100);
                // Dividing by the part's own scale cancels it, so the arrow keeps its apparent
                // size whatever scale the part carries; the info and halo overlays do the same.
                arrow.localScale = new Vector3(1 / rect.localScale.x, 1 / rect.localScale.y, 1 / rect.localScale.z);
                arrow.sizeDelta = new Vector2(100, 100);
                // Each unit of the direction's integer value turns the arrow 45 degrees clockwise,
                // so a value of 2 gives -90 degrees about z.
                arrow.localRotation = Quaternion.Euler(0, 0, (float) dirInt * -45.0f);
            
                arrow.anchoredPosition = currentPos;
            
                TutorialArrowView arrowView = arrow.gameObject.GetComponent<TutorialArrowView>();
                // Values up to 4 show the normal labels and larger values the mirrored ones, so
                // exactly one of each pair is active; subtitles also need enableArrowSubTitle.
                arrowView.mainTitle.gameObject.SetActive(dirInt <= 4);
                arrowView.mainTitleMirror.gameObject.SetActive(dirInt > 4);
                arrowView.subTitle.gameObject.SetActive(dirInt <= 4 && this.enableArrowSubTitle);
                arrowView.subTitleMirror.gameObject.SetActive(dirInt > 4 && this.enableArrowSubTitle);
                arrowView.mainTitle.text = this._langModel.GetText(this._langModel.LoadFileFromName(titleTuple.file), titleTuple.key);
                arrowView.mainTitleMirror.text = arrowView.mainTitle.text;
    
                if (this.enableArrowSubTitle)
                {
                    arrowView.subTitle.text = this._langModel.GetText(this._langModel.LoadFileFromName(subTitleTuple.file), subTitleTuple.key);
                    arrowView.subTitleMirror.text = arrowView.subTitle.text;
                }
            }
            
            if (this.info)
            {
                RectTransform infoRect = UniqueUIPartManager.instance.ShowUniqueRectTransform((uint) UniqueRectTransformsUIPart.INFO);
                infoRect.SetParent(rect);
                infoRect.anchoredPosition = new Vector2(0, 0);
                infoRect.localScale = new Vector3(1 / rect.localScale.x, 1 / rect.localScale.y, 1 / rect.localScale.z);
                // Unlike the arrow, the info overlay copies the part's sizeDelta so it covers the
                // whole element at its anchor position.
                infoRect.sizeDelta = rect.sizeDelta;
            }

            if (this.halo)
            {
                RectTransform haloRect = UniqueUIPartManager.instance.ShowUniqueRectTransform((uint) UniqueRectTransformsUIPart.HALO);
                haloRect.SetParent(rect);
                haloRect.anchoredPosition = new Vector2(0, 0);
                haloRect.localScale = new Vector3(1 / rect.localScale.x, 1 / rect.localScale.y, 1 / rect.localScale.z);
            }

            // Completion is signalled only once the overlays are in place, whether that happens in
            // Execute or later from the handler.
            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));
        }
            
        override public void Clean (AbstractQuest quest)
        {
            // The null check covers Clean running before Execute; the unbind matters only when the
            // handler is still waiting for the part.
            if (this._uiModel != null && this._uiModel.interactivePartAdded.HasCallback(this.InteractiveUIAddedHandler))
            {
                this._uiModel.interactivePartAdded.Unbind(this.InteractiveUIAddedHandler);
            }
        }
		#endregion
    }
}
