using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Type.Enum;

namespace Prisaro.Context.Extension
{
	public class RatingGameExtension : AbstractContextExtension
	{
		public RatingGameExtension() : base()
		{
		}

		public override void BindExtensionControllers()
		{
			BindController<CheckRatingPopupController>(RatingPopupEvent.CHECK_RATING_POPUP);
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			dispatcher.Dispatch(new StartingApplicationEvent(StartingApplicationEvent.ENQUEUE_START_EVENT, new MVCEvent(RatingPopupEvent.CHECK_RATING_POPUP), StartEventOrderEnum.CHECK_RATING_POPUP));
		}
	}
}
