using Ownion.Model;
using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Service
{
	public class GiftBoxService : AbstractService
	{
		private UserModel _userModel;

		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
			_userModel = GetModel<UserModel>();
			if (_userModel.state == ModelState.AVAILABLE)
			{
				UserModelStateChanged(_userModel.state);
			}
			else
			{
				_userModel.stateChanged.Bind(UserModelStateChanged);
			}
		}

		public override void Stop()
		{
			if (_userModel != null && _userModel.stateChanged.HasCallback(UserModelStateChanged))
			{
				_userModel.stateChanged.Unbind(UserModelStateChanged);
			}
		}

		private void UserModelStateChanged(ModelState state)
		{
			if (state == ModelState.AVAILABLE)
			{
				if (_userModel.stateChanged.HasCallback(UserModelStateChanged))
				{
					_userModel.stateChanged.Unbind(UserModelStateChanged);
				}
				Dispatcher.Dispatch(new GiftBoxEvent(GiftBoxEvent.GET_GIFT));
			}
		}
	}
}
