/*
 * Reminder part that the reminder panel activates with guide objectives; its Initialize, Show and
 * Hide have empty bodies, so only its active state changes.
 */
using Prisaro.Model;
using Ownion.Mediator;
using OwnionLang.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    public class CloseStoryReminderPartMediator : AbstractMediator
    { 


        public  void Hide()
        {
       
        }
        public  void Show()
        {
         
        }

        public override void Initialize()
        {
            
        }
    }
}
