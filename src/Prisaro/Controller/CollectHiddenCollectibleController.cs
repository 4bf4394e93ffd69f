using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using QuestTool.Scenaries;

namespace Prisaro.Controller
{
	public class CollectHiddenCollectibleController : AbstractController
	{
		public override void Execute()
		{
			HiddenCollectibleModel hiddenCollectibleModel = GetModel<HiddenCollectibleModel>();
			CurrencyModel currencyModel = GetModel<CurrencyModel>();
			HiddenCollectible hiddenCollectible = GetEvent<CollectHiddenCollectibleEvent>().hiddenCollectible;
			int index = hiddenCollectibleModel.NextToGrab(hiddenCollectible);
			if (index < 0)
			{
				return;
			}
			hiddenCollectible.lastCollect[index] = Timestamp.now;
			hiddenCollectible.GrabOne();
			object[] parameters = new object[] { GetModel<UserModel>().playerId, hiddenCollectible.uid[index] };
			GetService<NetworkService>().SendRequest(NetworkRouteName.PLAYER_HIDDENCOLLECTIBLE_TIMER_UPDATE, parameters, json =>
			{
				hiddenCollectible.lastCollect[index] = json.ToInt("collected_at");
				currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.HIDDEN_COLLECTIBLES);
				currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.HIDDEN_COLLECTIBLES);
				hiddenCollectibleModel.collected.Execute(hiddenCollectible);
			});
			Dispatcher.BroadcastDown(evt);
		}
	}
}
