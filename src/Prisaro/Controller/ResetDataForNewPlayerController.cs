using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Interface;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class ResetDataForNewPlayerController : AbstractController
	{
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			ResetGameData<CurrencyModel>();
			ResetGameData<PlayerMetricModel>();
			ResetGameData<TrophyModel>();
			ResetGameData<AchievementModel>();
			_userModel.state = ModelState.NOT_INITIALIZED;
			Dispatcher.Dispatch(new MVCEvent(UserEvent.CONNECT));
		}

		private void ResetGameData<T>() where T : class, IModel, IPlayerDataModel
		{
			if (ModelExists<T>())
			{
				GetModel<T>().ResetGameData();
			}
		}
	}
}
