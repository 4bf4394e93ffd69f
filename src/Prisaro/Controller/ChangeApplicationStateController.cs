using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	/// <summary>
	/// Sets what the application shows; its scenes are hooked to the event.
	/// </summary>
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
