using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class AddHorsesController : AbstractController
	{
		private static readonly string ITEMS = "items";

		private NetworkService _networkService;
		private HorsesModel _horsesModel;
		private InventoryModel _inventoryModel;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_horsesModel = GetModel<HorsesModel>();
			_inventoryModel = GetModel<InventoryModel>();
		}

		public override void Execute()
		{
			JSON[] json = GetEvent<MVCEvent<JSON[]>>().content;
			List<Horse> horses = HorseParser.Parse(json);
			for (int i = 0; i < horses.Count; i++)
			{
				_inventoryModel.SetEquippedHorsesItems(horses[i].id, new List<uint>(json[i].ToArray<uint>(ITEMS)));
				_horsesModel.AddHorse(horses[i]);
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters[HorseParser.IN_PADDOCK] = horses[i].isInPaddock.ToString();
				_networkService.SendRequest(NetworkRouteName.HORSE_UPDATE, new object[] { horses[i].id }, parameters);
			}
		}
	}
}
