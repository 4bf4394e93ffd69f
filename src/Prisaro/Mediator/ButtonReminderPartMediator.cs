/*
 * Reminder part whose Initialize, Show and Hide have empty bodies, so only its active state
 * matters.
 */
using Ownion.Mediator;

namespace Prisaro.Mediator
{
    public class ButtonReminderPartMediator : AbstractMediator
    {


        public override void Initialize()
        {

        }

        public void Hide()
        {

        }
        public void Show()
        {

        }
    }
}
