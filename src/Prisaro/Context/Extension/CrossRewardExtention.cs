/*
 * Adds cross-reward checks. It binds a singleton CrossRewardModel and three controllers, and at
 * start queues a CHECK_CROSS_REWARD event through the start-event queue instead of dispatching it
 * directly.
 */
#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class CrossRewardExtention : AbstractContextExtension
	{
		#region "Public methods"
        public CrossRewardExtention () : base(){}

        /// <summary>
        /// The flag is static, so it is shared by every instance of this extension, and the start
        /// event is queued only once per run, even if several contexts plug this extension.
        /// </summary>
        static bool _alreadyDispatchAtStart = false;
		
		public override void BindExtensionControllers ()
		{
			this.BindController<InitializeCrossRewardController>( CrossRewardEvent.CROSS_REWARD_INITIALIZATION );
			this.BindController<CheckCrossRewardController>( CrossRewardEvent.CHECK_CROSS_REWARD );
			this.BindController<CheckQuestCrossRewardController>( CrossRewardEvent.CHECK_QUEST_CROSS_REWARD );
		}

		public override void BindExtensionModels ()
		{
			this.BindModelAsSingleton<CrossRewardModel>();
		}

		public override void BindExtensionServices ()
		{}
        public override void DispatchStartEvents (Dispatcher dispatcher)
        {
            if(!_alreadyDispatchAtStart)
            {
                // The flag is set before dispatching, so a throwing or re-entrant dispatch still
                // leaves it true and no retry happens.
                _alreadyDispatchAtStart = true;
                // Wraps CHECK_CROSS_REWARD in an ENQUEUE_START_EVENT, with CHECK_CROSS_REWARDS
                // giving its place among the other queued start events.
                dispatcher.Dispatch(new StartingApplicationEvent( StartingApplicationEvent.ENQUEUE_START_EVENT, new MVCEvent( CrossRewardEvent.CHECK_CROSS_REWARD), StartEventOrderEnum.CHECK_CROSS_REWARDS ));
            }
        }
		#endregion
	}
}
