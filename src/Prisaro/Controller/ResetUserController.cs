/*
 * Clears the user model's data, signals accountReset with true and disposes that signal, then has
 * the context handler reset its singleton models. It has no guard, so it runs on every event.
 */
using Prisaro.Model;
using Ownion.Context;

namespace Prisaro.Controller {
	public class ResetUserController : Ownion.Controller.AbstractController {

		private UserModel _userModel;

		public ResetUserController() {
		}
		
		public override void CreationComplete ()
		{
			_userModel = GetModel<UserModel>();
		}
		
		public override void Execute ()
		{
			_userModel.ResetData();
			_userModel.accountReset.Execute(true);
			_userModel.accountReset.Dispose();
			ContextHandler.GetInstance().ResetSingletonModel();
		}
		
		public override void Reset ()
		{
		}
	}
}
