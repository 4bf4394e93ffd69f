/*
 * Fills the reminder for a personality-stamp objective. UpdateReminderPart copies the activity's
 * "Objective" text into the title and picks the icon from the sprite library by the quest's stamp.
 * Show and Hide toggle only the title object.
 */
using Assets.Source.Asset;
using Prisaro.Model;
using Ownion.Mediator;
using QuestTool.Quest.PersonalityStamp;
using QuestTool.Type;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class PersonnalityStampReminderPartMediator : AbstractMediator
    {
        public Image icon;
        public Text questTitle;
        public QuestSpriteLibrary questSpriteLibrary;

        public override void Initialize()
        {

        }

        public void UpdateReminderPart(Objective currentObjective)
        {

            // The title changes only for a personality-stamp objective that has an "Objective"
            // text; otherwise the previous title stays.
            if (currentObjective != null && currentObjective.type == ObjectiveType.PERSONNALITY_STAMPS
                && currentObjective.relatedActivity.texts.ContainsKey("Objective"))
            {
                questTitle.text = currentObjective.relatedActivity.texts["Objective"];
            }

            // The as-cast gives null for any other activity type, and in that case the icon is
            // left unchanged.
            PersonalityStampQuest quest = currentObjective != null ? (currentObjective.relatedActivity as PersonalityStampQuest) : null;

            if (quest != null)
            {
                icon.sprite = questSpriteLibrary.psToSprite[quest.stamp];
            }


        }

        public void Hide()
        {
            questTitle.gameObject.SetActive(false);
        }
        public void Show()
        {
            questTitle.gameObject.SetActive(true);
        }
    }
}
