using Ownion.Model;

namespace Prisaro.Controller
{
	public class InitializePowerUpController : ChangePowerUpController
	{
		public override void Execute()
		{
			base.Execute();
			_powerUpModel.isInActivity = false;
			_powerUpModel.activityPowerUpQuantities.Clear();
			_powerUpModel.state = ModelState.AVAILABLE;
		}
	}
}
