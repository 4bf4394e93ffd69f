/*
 * Fills the reminder for a challenge objective. UpdateReminderPart copies the activity's
 * "Objective" text into the title and picks the icon from the sprite library by challenge type.
 * Show and Hide toggle only the title object.
 */
using Assets.Source.Asset;
using Prisaro.Model;
using Ownion.Mediator;
using QuestTool.Type;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class ChallengeReminderPartMediator : AbstractMediator
    {
        public Image icon;
        public Text questTitle;
        public QuestSpriteLibrary questSpriteLibrary;
    

        public override void Initialize()
        {
          
        }

        public void UpdateReminderPart(Objective currentObjective)
        {
           
            // The title is only rewritten for a challenge objective that has an "Objective" text;
            // otherwise the previous title stays on screen.
            if (currentObjective != null && currentObjective.type == ObjectiveType.CHALLENGE
                && currentObjective.relatedActivity.texts.ContainsKey("Objective"))
            {
                questTitle.text = currentObjective.relatedActivity.texts["Objective"];
            }

            // The icon lookup is keyed by the challenge type, so it runs only when the related
            // activity really is an AbstractChallenge; for any other activity the previous sprite
            // is kept.
            AbstractChallenge quest = currentObjective != null ? (currentObjective.relatedActivity as AbstractChallenge) : null;

            if (quest != null)
            {
                icon.sprite = questSpriteLibrary.challengeToSprite[quest.type];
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
