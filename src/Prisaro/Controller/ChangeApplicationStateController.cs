using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ChangeApplicationStateController : AbstractController
	{
		private ApplicationModel _applicationModel;

		public override void CreationComplete()
		{
			_applicationModel = GetModel<ApplicationModel>();
		}

		public override void Execute()
		{
			_applicationModel.applicationState = GetEvent<MVCEvent<ApplicationState>>().content;
		}
	}
}
