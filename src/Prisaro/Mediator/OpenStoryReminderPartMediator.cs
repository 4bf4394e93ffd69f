/*
 * Shows a story quest's horse requirements (jump, speed, stamina and personality stamps) and
 * colours each one by whether the current horse meets it. Initialize only requests the models;
 * ModelsReady then binds to horse changes and replays any objective that arrived earlier.
 * CheckHorseStats keeps a single statEarned binding on the current horse, recolours the stat
 * values and rebuilds the stamp views, so a horse switch or a stat gain refreshes the panel.
 * Destroy removes both bindings.
 */
using Assets.Source.Asset;
using Assets.Source.Configuration;
using Assets.Source.Service;
using Assets.Source.Type;
using Prisaro.Model;
using Prisaro.Type;
using Ownion.Mediator;
using Ownion.Model;
using OwnionLang.Model;
using QuestTool.Quest;
using QuestTool.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class OpenStoryReminderPartMediator : AbstractMediator
    {
        [Header("Requirement colors")]
        public Color requirementColorRight = Color.green;
        public Color requirementColorWrong = Color.red;

        public Text title;

        [Header("Requirement layouts")]
        public GameObject jumpLayout;
        public GameObject speedLayout;
        public GameObject staminaLayout;
        [Header("Requirement values")]
        public Text speedValue;
        public Text jumpValue;
        public Text staminaValue;
        [Header("Requirement assets")]
        public View.PSRequirementsView StoryReminderPSLayoutPrefab;
        public QuestSpriteLibrary spriteLibrary;
        private HorsesModel _horsesModel;
        private LangModel _langModel;
        private List<View.PSRequirementsView> _stampViews = new List<View.PSRequirementsView>();
        private Objective _currentObjective;
        private Horse _currentHorse;
        


        public override void Initialize()
        {
            // The models are only requested here. The horse event is bound in ModelsReady, and
            // CheckHorseStats still checks the READY state before it reads any stats.
            _horsesModel = WaitModel<HorsesModel>();
            _langModel = WaitModel<LangModel>();

        }

        public override void ModelsReady()
        {
            _horsesModel.currentHorseChanged.Bind(CheckHorseStats);
            // An objective received before the models were ready is replayed now; otherwise the
            // check runs with no horse given.
            if (_currentObjective!=null) { UpdateReminderPart(_currentObjective); }
            else
            CheckHorseStats(null);
        }

        public void UpdateReminderPart(Objective objective)
        {
            // The objective is stored before the guard, so a call made before the horses model is
            // set is not lost and ModelsReady can replay it.
            _currentObjective = objective;
            if (_horsesModel != null && objective != null && objective.type == ObjectiveType.STORY_QUEST
                && objective.relatedActivity != null)
            {
                if(objective.relatedActivity.texts != null && objective.relatedActivity.texts.ContainsKey("Title"))
                {
                    title.text = objective.relatedActivity.texts["Title"];
                }
                // The requirement numbers are written on every update; their colours and the
                // visibility of each row are decided in CheckHorseStats.
                jumpValue.text = objective.relatedActivity.requirements.jump.ToString();
                speedValue.text = objective.relatedActivity.requirements.speed.ToString();
                staminaValue.text = objective.relatedActivity.requirements.stamina.ToString();

                CheckHorseStats(_horsesModel.GetCurrentHorse());
               
            }
        }

        /// <summary>
        /// A null horse leaves the current statEarned binding as it is. A different horse moves the
        /// binding from the old horse to the new one, so only one horse at a time reports stat
        /// gains here.
        /// </summary>
        private void CheckHorseStats(Horse horse)
        {
            if (horse != null)
            {
                if (_currentHorse != horse && _currentHorse != null)
                {
                    _currentHorse.statEarned.Unbind(StatChangedHandler);
                }

                if (_currentHorse != horse)
                {
                    _currentHorse = horse;
                    if (_currentHorse != null)
                    {
                        _currentHorse.statEarned.Bind(StatChangedHandler);
                    }
                }
            }
            // Colouring and stamp views need a ready model and a story objective with an activity;
            // otherwise the panel keeps what it showed before.
            if (_horsesModel.state == ModelState.READY && _currentObjective != null &&
                _currentObjective.type == ObjectiveType.STORY_QUEST
                && _currentObjective.relatedActivity != null)
            {
                Horse currentHorse = _horsesModel.GetCurrentHorse();
                // A requirement is met when it is at most the horse's stat: a jump requirement of
                // 40 shows as right for a horse with 40 and as wrong for one with 35.
                jumpValue.color = _currentObjective.relatedActivity.requirements.jump <= currentHorse.jump ? requirementColorRight : requirementColorWrong;
                speedValue.color = _currentObjective.relatedActivity.requirements.speed <= currentHorse.speed ? requirementColorRight : requirementColorWrong;
                staminaValue.color = _currentObjective.relatedActivity.requirements.stamina <= currentHorse.stamina ? requirementColorRight : requirementColorWrong;

                // Each stat row is shown only when its requirement is above the quest model's
                // minimum for that stat.
                jumpLayout.SetActive(_currentObjective.relatedActivity.requirements.jump > QuestModel.REQUIREMENT_MIN_JUMP);
                speedLayout.SetActive(_currentObjective.relatedActivity.requirements.speed > QuestModel.REQUIREMENT_MIN_SPEED);
                staminaLayout.SetActive(_currentObjective.relatedActivity.requirements.stamina > QuestModel.REQUIREMENT_MIN_STAMINA);

                

                // Stamp views are rebuilt from scratch on every check, so the old ones are
                // destroyed first.
                for (int i = 0; i < _stampViews.Count; i++)
                {
                    GameObject.Destroy(_stampViews[i].gameObject);
                    _stampViews[i] = null;
                }
                _stampViews.Clear();
                int fileId = -1;
                // Bits 0 to 30 of requirePSMask each select one stamp, and the stamp's enum value
                // is that bit itself: a mask of 6 creates views for stamp values 2 and 4.
                for (int i = 0; i < 31; i++)
                {
                    if ((1 << i & _currentObjective.relatedActivity.requirePSMask) != 0)
                    {
                        QuestTool.Enum.PersonalityStampEnum stamp = (QuestTool.Enum.PersonalityStampEnum)(1 << i);
                        View.PSRequirementsView psLayout = GameObject.Instantiate(StoryReminderPSLayoutPrefab);
                        // The view is placed beside the stat rows, and its scale is reset
                        // afterwards because SetParent keeps world scale by default.
                        psLayout.transform.SetParent(jumpLayout.transform.parent);
                        psLayout.transform.localScale = new Vector3(1, 1, 1);
                        psLayout.psIcon.sprite = spriteLibrary.psToSprite[stamp];
                        // The icon shows as met when the horse's stampMask has the same bit set.
                        // The title is read from the language file named in the sprite library's
                        // translation entry for that stamp.
                        psLayout.psIcon.color = (currentHorse.stampMask & 1 << i) != 0 ? requirementColorRight : requirementColorWrong; 
                        fileId = _langModel.LoadFileFromName(spriteLibrary.psToTraduction[stamp].file);
                        psLayout.psTitle.text = _langModel.GetText(fileId, spriteLibrary.psToTraduction[stamp].key);

                        _stampViews.Add(psLayout);
                    }

                }
            }
        }

        /// <summary>
        /// Any stat gain rechecks against the model's current horse; the event's payload is not
        /// used.
        /// </summary>
        private void StatChangedHandler(StatEarned a)
        {
            CheckHorseStats(_horsesModel.GetCurrentHorse());
        }

        public void Hide()
        {

            title.gameObject.SetActive(false);
        }
        public void Show()
        {
            title.gameObject.SetActive(true);
        }

        /// <summary>
        /// Each binding is removed only if present, detaching this mediator from the horse and from
        /// the horses model before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            if (_currentHorse !=null && _currentHorse.statEarned.HasCallback(StatChangedHandler))
            {
                _currentHorse.statEarned.Unbind(StatChangedHandler);
            }
            if (_horsesModel != null && _horsesModel.currentHorseChanged.HasCallback(CheckHorseStats))
            {
                _horsesModel.currentHorseChanged.Unbind(CheckHorseStats);
            }
            base.Destroy();
        }
    }
}
