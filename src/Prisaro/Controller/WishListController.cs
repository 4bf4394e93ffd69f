/*
 * Stores the wished item from a WishListEvent in WishListModel and sends it to the server as the
 * item_wished_id field of a player update.
 */
using System.Collections.Generic;
using Json.Parser;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Ownion.Controller;

namespace Prisaro.Controller
{
	public class WishListController : AbstractController
	{
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();
		private NetworkService _networkService;
		private UserModel _userModel;
		private WishListModel _wishListModel;

		public WishListController() : base()
		{
		}

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_userModel = GetModel<UserModel>();
			_wishListModel = GetModel<WishListModel>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			WishListEvent wishListEvent = GetEvent<WishListEvent>();

			// The model is updated first and the parameter is read back from it, so the request
			// always matches the stored wish.
			_wishListModel.wishedItemIdWrapper = wishListEvent.wishedItemIdWrapper;

			// An invalid wrapper clears the wish by sending the literal text "null"; a valid id of
			// 42 sends "42".
			_parameters["item_wished_id"] = _wishListModel.wishedItemIdWrapper.isValid ? _wishListModel.wishedItemIdWrapper.id.ToString() : "null";

			_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
		}
	}
}
