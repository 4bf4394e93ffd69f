/*
 * Adds the daily reward check by binding a non-singleton DailyRewardModel and one controller. At
 * start it queues CHECK_DAILY_REWARD through the start-event queue.
 */
#region "Imports"
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class DailyRewardExtension : AbstractContextExtension
	{
		#region "Public methods"
		public DailyRewardExtension () : base()
		{
		}


		public override void BindExtensionModels ()
		{
            this.BindModel<DailyRewardModel>();
		}

		public override void BindExtensionControllers ()
		{
			this.BindController<DailyRewardCheckController>( Event.DailyRewardEvent.CHECK_DAILY_REWARD );
		}

		public override void BindExtensionServices ()
		{
		}

        /// <summary>
        /// Unlike the cross-reward extension, there is no once-only guard here, so each call queues
        /// another CHECK_DAILY_REWARD.
        /// </summary>
        public override void DispatchStartEvents (Dispatcher dispatcher)
        {
            dispatcher.Dispatch(new StartingApplicationEvent( StartingApplicationEvent.ENQUEUE_START_EVENT, new MVCEvent( DailyRewardEvent.CHECK_DAILY_REWARD ), Type.Enum.StartEventOrderEnum.CHECK_DAILY_REWARD ));
        }
		#endregion
	}
}
