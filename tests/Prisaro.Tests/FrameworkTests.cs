using System.Collections.Generic;
using Json.Parser;
using Ownion.Context;
using Ownion.Controller;
using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Type;
using UnityEngine;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class FrameworkTests
	{
		private static readonly List<string> _ran = new List<string>();

		private class StoreTabController : AbstractController
		{
			private InventoryUIModel _inventoryUIModel;

			public override void CreationComplete()
			{
				_inventoryUIModel = GetModel<InventoryUIModel>();
			}

			public override void Execute()
			{
				_ran.Add("tab");
				_inventoryUIModel.storeMainState = GetEvent<StoreEvent>().mainState;
			}
		}

		private class AfterTabController : AbstractController
		{
			public override void Execute()
			{
				_ran.Add("after:" + GetModel<InventoryUIModel>().storeMainState);
			}
		}

		private class StoreContext : AbstractContext
		{
			public override void Bind()
			{
				BindModel<InventoryUIModel>();
				BindController<StoreTabController>(StoreEvent.GET_CYCLIC_ITEMS);
				BindController<AfterTabController>(StoreEvent.GET_CYCLIC_ITEMS);
				BindController<StoreTabController>(StoreEvent.GET_CYCLIC_ITEMS);
			}

			public override void DispatchStartEvents()
			{
				dispatcher.Dispatch(new StoreEvent(StoreEvent.GET_CYCLIC_ITEMS, InventoryUIMainState.CYCLIC_SHOP_TAB));
			}
		}

		private class PowerUpContext : AbstractContext
		{
			public override void Bind()
			{
				BindModel<PowerUpModel>();
				BindModelAsSingleton<InventoryUIModel>();
			}
		}

		private class InventoryTabMediator : AbstractMediator
		{
			public InventoryUIModel inventoryUIModel;
			public PowerUpModel powerUpModel;
			public int readyCount;

			public override void Initialize()
			{
				inventoryUIModel = WaitModel<InventoryUIModel>();
				powerUpModel = WaitModel<PowerUpModel>();
			}

			public override void ModelsReady()
			{
				readyCount++;
			}
		}

		[Fact]
		public void ADispatchedEventRunsItsControllersOnceEachInBindingOrderAndReachesTheirModelsAndItsCallbacksOnceFromItsControllersOrElseAtOnce()
		{
			_ran.Clear();
			GameObject root = new GameObject("Store");
			StoreContext context = root.AddComponent<StoreContext>();
			context.dispatcher.BindCallback(StoreEvent.GET_CYCLIC_ITEMS, delegate { _ran.Add("heard"); });
			context.dispatcher.BindCallback(StoreEvent.REFRESH_CYCLIC_ITEMS, delegate { _ran.Add("heard without controller"); });
			EngineLoop.Frame();

			Assert.Equal(new[] { "tab", "after:CYCLIC_SHOP_TAB" }, _ran);
			InventoryUIModel model = context.GetModel<InventoryUIModel>();
			Assert.Equal(InventoryUIMainState.CYCLIC_SHOP_TAB, model.storeMainState);
			Assert.Equal(InventoryUIModel.DEFAULT_SUB_STATES[InventoryUIMainState.CYCLIC_SHOP_TAB], model.storeSubState);

			context.dispatcher.Dispatch(new StoreEvent(StoreEvent.BUY_ITEM, InventoryUIMainState.PACK_TAB));
			Assert.Equal(2, _ran.Count);
			context.dispatcher.BroadcastDown(new StoreEvent(StoreEvent.GET_CYCLIC_ITEMS, InventoryUIMainState.PACK_TAB));
			context.dispatcher.Dispatch(new StoreEvent(StoreEvent.REFRESH_CYCLIC_ITEMS, InventoryUIMainState.PACK_TAB));
			Assert.Equal(new[] { "tab", "after:CYCLIC_SHOP_TAB", "heard", "heard without controller" }, _ran);
			Object.Destroy(root);
			EngineLoop.Frame();
		}

		[Fact]
		public void AMediatorIsReadyOnlyOnceAContextBindsEveryModelItWaitsFor()
		{
			GameObject view = new GameObject("Inventory tab");
			InventoryTabMediator mediator = view.AddComponent<InventoryTabMediator>();
			EngineLoop.Frame();
			EngineLoop.Frame();
			Assert.Equal(0, mediator.readyCount);
			Assert.NotNull(mediator.inventoryUIModel);

			GameObject root = new GameObject("PowerUps");
			PowerUpContext context = root.AddComponent<PowerUpContext>();
			EngineLoop.Frame();
			EngineLoop.Frame();

			Assert.Equal(1, mediator.readyCount);
			Assert.Same(context.GetModel<InventoryUIModel>(), mediator.inventoryUIModel);
			Assert.Same(context.GetModel<PowerUpModel>(), mediator.powerUpModel);
			Object.Destroy(view);
			Object.Destroy(root);
		}

		[Fact]
		public void TimersRunOnceAFrameWhileTwoContextsRun()
		{
			GameObject store = new GameObject("Store");
			store.AddComponent<StoreContext>();
			GameObject customization = new GameObject("Store in the customization");
			customization.AddComponent<StoreContext>();
			EngineLoop.Frame();
			Ownion.Type.Timer timer = new Ownion.Type.Timer(1f, 1f, true);

			EngineLoop.Frame();

			Assert.Equal(Time.deltaTime, timer.totalTime);
			timer.Dispose();
			Object.Destroy(store);
			Object.Destroy(customization);
			EngineLoop.Frame();
		}

		[Fact]
		public void JsonReadsTheValuesThatTheParsersRead()
		{
			JSON urls = new JSON { serialized = "{\"link\":[{\"key\":\"faq\",\"url\":\"http://help/faq\"},{\"key\":\"cgu\",\"url\":\"http://help/cgu\"}]}" };
			Dictionary<string, string> links = UrlParser.Parse(urls);
			Assert.Equal("http://help/cgu", links["cgu"]);
			Assert.Equal(2, links.Count);

			Assert.Equal(new List<int> { 0, 150, 400 }, SkillPointThresholdParser.Parse("{\"levels\":[0,150,400]}"));

			JSON reward = new JSON { serialized = "{\"hard_currency\":\"5\",\"soft_currency\":250.0,\"extra\":{\"on\":true,\"ratio\":0.5}}" };
			ScratchTicketReward parsed = ScratchTicketRewardParser.Parse(reward);
			Assert.Equal(5, parsed.hardCurrency);
			Assert.Equal(250, parsed.softCurrency);
			Assert.True(reward.ToJSON("extra").ToBoolean("on"));
			Assert.Equal(0.5f, reward.ToJSON("extra").ToFloat("ratio"));
			Assert.Equal(0, reward.ToInt("missing"));
			Assert.Null(reward["missing"]);
		}
	}
}
