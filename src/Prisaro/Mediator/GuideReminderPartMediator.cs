/*
 * Shows the reminder for a guide or guide-teleport objective. UpdateReminderPart fetches the map
 * model on first use, then picks an icon from the sprite library: by challenge type, by
 * personality stamp, or by the objective's custom place when there is no related activity. It sets
 * the title from the activity's "Title" text. Initialize and UpdateReminderPart can run in either
 * order because both go through the same one-time InitModels step. Show and Hide toggle the title
 * object, and ShowSeparator enables the separator image.
 */
using Assets.Source.Asset;
using Assets.Source.View.Map;
using Assets.Source.View.Map.Mono;
using Prisaro.Model;
using Ownion.Mediator;
using OwnionLang.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class GuideReminderPartMediator : AbstractMediator
    {
        public Text questTitle;
        public Image icon;
        public Image seprator;
        public QuestSpriteLibrary questSpriteLibrary;
        private LangModel _langModel;
        private MapModel _mapModel;
        public QuestTool.Text.TranslationTuple customPlaceFile = new QuestTool.Text.TranslationTuple();
        public Color psIconColor = new Color();
        private int _fileId = -1;
        /// <summary>
        /// Guards InitModels so the map model is fetched once, whichever of Initialize or
        /// UpdateReminderPart runs first.
        /// </summary>
        private bool _initialized = false;

        public void Hide()
        {
            questTitle.gameObject.SetActive(false);
        } 
        public void Show()
        {
            questTitle.gameObject.SetActive(true);
        } 

        public override void Initialize()
        {
           if (!_initialized)
            {
                InitModels();
            }
        }

        private void InitModels()
        {
           
            _mapModel = GetModel<MapModel>();
            _initialized = true;
        }

        public void UpdateReminderPart(Objective currentObjective)
        {
            if (!_initialized)
            {
                InitModels();
            }
            // Nothing changes until the map model is set and an objective is given; until then the
            // previous icon and title stay.
            if (_mapModel != null && currentObjective != null)
            {
                
                if (currentObjective.type == ObjectiveType.GUIDE ||
                    currentObjective.type == ObjectiveType.GUIDE_TELEPORT)
                {
                    int markerId = -1;

                    // The tint is reset on every update because the personality-stamp branch below
                    // recolours the icon, and that colour would otherwise stay on later challenge
                    // icons.
                    icon.color = Color.white;
                    if (currentObjective.relatedActivity != null)
                    {
                        // A challenge icon is keyed by the activity's type. A stamp icon is keyed
                        // by the quest's stamp and tinted with psIconColor. Any other activity
                        // type leaves the previous sprite in place.
                        if (currentObjective.relatedActivity is AbstractChallenge)
                        {
                            icon.sprite = questSpriteLibrary.challengeToSprite[currentObjective.relatedActivity.type];

                        }
                        else if (currentObjective.relatedActivity is QuestTool.Quest.PersonalityStamp.PersonalityStampQuest)
                        {
                            icon.sprite = questSpriteLibrary.psToSprite[(currentObjective.relatedActivity as QuestTool.Quest.PersonalityStamp.PersonalityStampQuest).stamp];
                            icon.color = psIconColor;
                        }
                    }
                    else
                    { 
                        // With no related activity the objective's custom place selects the
                        // sprite.
                        icon.sprite = questSpriteLibrary.customPlaceToSprite[currentObjective.guideToCustomPlace];
                    }
                        if (markerId != -1)
                    {
                        IIconView iconView = (IIconView)_mapModel.markerIdToMarker[markerId].GetComponent(typeof(IIconView));
                        if (iconView != null)
                        {
                            icon.sprite = iconView.Icon().sprite;
                        }
                    }

                    
                        // Without an activity the title is cleared; an activity with no "Title"
                        // entry gets a fixed fallback literal instead.
                        if (currentObjective.relatedActivity != null) {
                        if (currentObjective.relatedActivity.texts.ContainsKey("Title"))
                        {
                            questTitle.text = currentObjective.relatedActivity.texts["Title"];
                        }
                        else
                        { 
                            questTitle.text = "NTA";
                        }
                    }
                    else
                    {
                        questTitle.text = string.Empty;

                    }
                }
                    
            }
           
        }

        public void ShowSeparator()
        {
            seprator.enabled = true;
        }

        private void HideSeparator()
        {
            seprator.enabled = false;
        }
        

    }
}
