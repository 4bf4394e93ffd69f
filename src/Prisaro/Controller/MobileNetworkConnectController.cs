/*
 * Stores the user info from a mobile network connection event on the user model, but only when the
 * connection succeeded. A failed event leaves any earlier info in place.
 */
using UnityEngine;
using Ownion.Controller;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class MobileNetworkConnectController : AbstractController
	{
		private UserModel _userModel;

		public MobileNetworkConnectController()
		{

		}

		public override void CreationComplete() {
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			Event.MobileNetworkConnectionEvent evt = GetEvent<Event.MobileNetworkConnectionEvent>();
			if(evt.succeed)
			{
				_userModel.mobileNetworkUserInfo = evt.userInfo;
			}
		}

		public override void Reset()
		{
		
		}
	}
}
