/*
 * Fills one story quest popup whose variant is picked by its popup id: quest start, quest reward,
 * or otherwise a failure screen. FillChallengePopup sets the quest giver avatar and fills every
 * quest text, passing the player and current horse names as substitution parameters. It then runs
 * the branch for the variant. Start shows the requirements and either the validate or the train
 * button, reward shows the first reward entries, and failure shows unmet objectives. The train
 * button raises trainSignal with the popup id, and Hide clears the quest and disposes that signal.
 */
using Assets.Source.Type.Enum.Quest;
using Assets.Source.View.Popup;
using Assets.Source.View.Popup.Components;
using Assets.Source.View.RewardGroup;
using Prisaro.Service;
using QuestTool.Type;
using Signal;
using System.Collections.Generic;

using Prisaro.Type;
using OwnionLang.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
    public class StoryQuestPopup : StandardPopup
    {
        /// <summary>
        /// Held from FillChallengePopup until Hide; the avatar and reward lookups read it.
        /// </summary>
        private StoryQuest _currentquest;

        [Header("Common")]
        public Image questGiverAvatar;
        public Assets.Source.Asset.NPCLibrary npcLibrary; 

        [Header("Start")]
        public QuestRequirementsView questRequirementsView;
        public Button trainButton;

        [Header("Success")]
        public RewardView reward;

        [Header("Fail")]
        public ObjectiveReminderView failedObjective;

        /// <summary>
        /// Reused between fills; both keys are overwritten on every fill, so values from an earlier
        /// quest don't linger.
        /// </summary>
        private Dictionary<string, string> _parameters = new Dictionary<string, string>();

        #region Signal
        private Signal<int> _trainSignal = new Signal<int>();

        public Signal<int> trainSignal
        {
            get
            {
                return _trainSignal;
            }
        }
        #endregion

        public override void Start()
        {
            base.Start();
            if (trainButton != null)
            {
                trainButton.onClick.AddListener(TrainClickHandler);
            }
        }

        public override void Hide()
        {
            _currentquest = null;
            _trainSignal.Dispose();
            base.Hide();
        }

        private void TrainClickHandler()
        {
            _trainSignal.Execute(GetId());
        }

        public void FillChallengePopup(
            StoryQuest quest,
            Horse currentHorse,
            LangModel langModel,
            Model.UserModel userModel,
            LoadAssetService loadAssetService)
        {
            bool hasFailedConditions = true;
            _currentquest = quest;
            
            if (questGiverAvatar != null && quest.questGiver != null)
            {
                // The reward popup shows the NPC who ends the quest; every other variant shows the
                // one who gives it.
                NPCEnum npcId = (GetId() == (int)StoryQuestPopupsEnum.QUEST_REWARD) ? _currentquest.questGiver.endNpc : _currentquest.questGiver.npc;

                if (npcId != NPCEnum.UNDEFINED)
                {
                    questGiverAvatar.sprite = loadAssetService.LoadSpriteAsset(npcLibrary.GetNPCFromId(npcId).avatar);
                    questGiverAvatar.color = Color.white;
                }
                else
                {
                    // A fully transparent colour hides the avatar image without disabling it when
                    // the quest names no NPC.
                    questGiverAvatar.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                }
            }

            _parameters[Model.DialogModel.TRANSLATE_KEY_PLAYER_NAME] = userModel.playerName;
            _parameters[Model.DialogModel.TRANSLATE_KEY_CURRENT_HORSE_NAME] = currentHorse.name;

            foreach (KeyValuePair<string, string> pair in quest.texts)
            {
                UpdateText(pair.Key, pair.Value, _parameters);
            }

            // Reset on every fill because the start branch may have disabled it for an earlier
            // quest or horse.
            validationButton.interactable = true;

            if (GetId() == (int)StoryQuestPopupsEnum.QUEST_START)
            {
                questRequirementsView.SetQuest(quest.requirements, quest.requirePSMask, currentHorse, langModel, false);

                // If the horse meets the stat requirements, the validate button is shown;
                // otherwise the train button takes its place.
                if (quest.requirements.IsHorseFitRequirements(currentHorse, false))
                {
                    // True only if every bit set in requirePSMask is also set in stampMask. For
                    // example, mask 0101 with stamps 0111 makes the OR all ones (-1), so the
                    // button is enabled. With stamps 0011, bit 2 stays clear and the button is
                    // disabled.
                    validationButton.interactable = (~quest.requirePSMask | currentHorse.stampMask) == -1;
                    validationButton.gameObject.SetActive(true);
                    trainButton.gameObject.SetActive(false);
                }
                else
                {
                    validationButton.gameObject.SetActive(false);
                    trainButton.gameObject.SetActive(true);
                }
            }
            else if (GetId() == (int)StoryQuestPopupsEnum.QUEST_REWARD)
            {
                Sprite rewardItemSprite = null;
                // Only the first entry of each reward list is shown, and the item thumbnail is
                // chosen by the player's gender id.
                if (quest.itemRewards[0] != null)
                {
                    rewardItemSprite = loadAssetService.LoadSpriteAsset(_currentquest.itemRewards[0].thumbnailNames[userModel.genderId]);
                }

                reward.SetReward(_currentquest.softCurrencyRewards[0], _currentquest.hardCurrencyRewards[0], rewardItemSprite);
            }
            else
            {
                bool isFailed = false;

                for (int i = 0; i < quest.reminderObjectives.Count; i++)
                {
                    // Bit i of objectivesCompleted marks reminder i as done. With 3 reminders and
                    // a value of 101, only reminder 1 counts as failed; when several fail, each
                    // call overwrites the last, so the final one remains.
                    if ((quest.objectivesCompleted & (1 << i)) == 0)
                    {
                        isFailed = true;
                        failedObjective.UpdateContent(quest.reminderObjectives[i], false);
                    }
                }

                // hasFailedConditions stays true, so this shows the reminder only when reminders
                // exist and at least one is unmet.
                failedObjective.gameObject.SetActive((quest.reminderObjectives.Count > 0) && (isFailed == hasFailedConditions));
            }
        }
    }
}
