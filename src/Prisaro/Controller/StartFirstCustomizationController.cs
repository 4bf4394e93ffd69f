using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class StartFirstCustomizationController : AbstractController
	{
		public override void Execute()
		{
			UserModel userModel = GetModel<UserModel>();
			if (userModel.firstConnection)
			{
				userModel.firstConnection = false;
				Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.FIRST_CUSTOMIZATION));
			}
		}
	}
}
