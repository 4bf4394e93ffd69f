#region "Imports"
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
#endregion

namespace Prisaro.Context.Extension
{
	public class VideoRewardedExtension : AbstractContextExtension
	{
		#region "Public methods"
		public VideoRewardedExtension () : base()
		{
		}


		public override void BindExtensionModels ()
		{
			this.BindModel<VideoRewardedModel>();
		}

		public override void BindExtensionControllers ()
		{
			this.BindController<InitializeVideoRewardController>( VideoRewardedEvent.INITIALIZE );
			this.BindController<VideoRewardedDemandController>( VideoRewardedEvent.DEMAND_VIDEO_REWARD );
			this.BindController<VideoRewardedDailyShownController>( VideoRewardedEvent.DAILY_VIDEO_SHOWN );
			this.BindController<VideoRewardedShopShownController>( VideoRewardedEvent.SHOP_VIDEO_SHOWN );
		}

		public override void BindExtensionServices ()
		{
			this.RegisterService( new VideoRewardedService() );
		}

		public override void DispatchStartEvents (Dispatcher dispatcher)
		{
			dispatcher.Dispatch( new MVCEvent( VideoRewardedEvent.INITIALIZE ) );
		}
		#endregion
	}
}
