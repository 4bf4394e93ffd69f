using System;
using System.Reflection;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class StoreTests
	{
		private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		[Fact]
		public void TheStoreListsItsItemsByTabAndSubCategoryWithTheirPricesAndSales()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				Camera camera = GameHost.Unique<Camera, UniqueCameraMediator>("StoreCamera", UniqueCameraId.STORE);
				camera.transform.position = new Vector3(1f, 2f, 3f);
				StoreUIMediator storeUI = Mediator<StoreUIMediator>();
				GameObject content = Child(storeUI, new GameObject("Content"));
				content.SetActive(false);
				GameHost.SetSerialized(storeUI, "_previewContainerGO", new GameObject("Preview"));
				storeUI.gameObject.SetActive(true);
				StoreButtonSalesIconMediator salesIcon = Mediator<StoreButtonSalesIconMediator>(typeof(Button));
				GameHost.SetSerialized(salesIcon, "_salesIcon", new GameObject("SalesIcon"));
				salesIcon.gameObject.SetActive(true);
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context);
				DropDownEntryIconSalesMediator hatSales = SalesEntry(InventoryUISubState.RIDER_HAT);
				DropDownEntryIconSalesMediator saddleSales = SalesEntry(InventoryUISubState.HORSE_SADDLE);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.STORE));
				EngineLoop.Frame();

				Assert.True(GameHost.Field<GameObject>(hatSales, "_icon").activeSelf);
				Assert.False(GameHost.Field<GameObject>(saddleSales, "_icon").activeSelf);
				Assert.True(content.activeSelf);
				Assert.True(camera.enabled);
				Assert.Equal(camera.transform.position, GameHost.Field<GameObject>(storeUI, "_previewContainerGO").transform.position);
				Assert.True(GameHost.Field<GameObject>(salesIcon, "_salesIcon").activeSelf);
				Assert.Equal(new[] { "Straw hat", "Riding helmet", "Top hat" }, VisibleNames(panel));
				Assert.Equal(new[] { "90", "150", "5" }, Array.ConvertAll(Visible(panel), ui => ((StoreItemUI)ui).priceUI.priceText.text));
				Assert.True(((StoreItemUI)Visible(panel)[0]).discountText.gameObject.activeSelf);
				Assert.Equal("-10%", ((StoreItemUI)Visible(panel)[0]).discountText.text);

				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_MAIN_STATE, InventoryUIMainState.HORSE_ITEM_TAB));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.HORSE_SADDLE));

				Assert.Equal(new[] { "Leather saddle" }, VisibleNames(panel));
				Assert.Equal("300", ((StoreItemUI)Visible(panel)[0]).priceUI.priceText.text);
			}
		}

		[Fact]
		public void ItemsAreBoughtAtTheirDiscountedPriceButNotWithTooLittleCurrencyAndARefusedPurchaseFreesTheStore()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.hardCurrency = 6;
				MainContext context = host.EnterMap();
				StandardPopup confirmation = Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION);
				GetCurrencyPopup getCurrency = Popup<GetCurrencyPopup>(PopUpNames.GET_CURRENCY);
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context);
				CategoryTexts(panel, "RIDER_HAT");
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				CurrencyModel currency = context.GetModel<CurrencyModel>();
				InventoryModel inventory = context.GetModel<InventoryModel>();

				Click(((StoreItemUI)Visible(panel)[0]).buyButton);
				Assert.Equal("90", Text(confirmation, "Price").text);
				Assert.Equal("Straw hat (Hats)", Text(confirmation, "Title").text);
				Click(confirmation.validationButton);
				Assert.True(host.RunUntil(() => inventory.GetItemQuantity(3002) == 1));
				Assert.Equal(210, currency.softCurrency);
				Buy(host, panel, 2, confirmation);
				Assert.True(host.RunUntil(() => inventory.GetItemQuantity(3001) == 1));
				Assert.Equal(1, currency.hardCurrency);
				Assert.Equal(210, player.softCurrency);
				Assert.Equal(1, player.hardCurrency);

				Buy(host, panel, 2, confirmation);
				Assert.Same(getCurrency, UIManager.PopupManager.instance.GetCurrentView());
				Click(getCurrency.cancelButton);
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
				AnsweredAll(host, context);
				Assert.Equal(1, player.items[3001]);
				Assert.Equal(1, player.hardCurrency);

				player.softCurrency = 100;
				Buy(host, panel, 1, confirmation);
				Assert.True(host.RunUntil(() => ((StoreItemUI)Visible(panel)[0]).buyButton.interactable));
				Assert.Equal(0, inventory.GetItemQuantity(1001));
				Buy(host, panel, 0, confirmation);
				Assert.True(host.RunUntil(() => inventory.GetItemQuantity(3002) == 2));
				Assert.Equal(10, player.softCurrency);

				ChangeRiderItemUIMediator hat = Mediator<ChangeRiderItemUIMediator>(typeof(Button));
				hat.subCategory = ItemSubCategoryType.HAT;
				hat.gameObject.SetActive(true);
				EngineLoop.Frame();
				Assert.True(hat.GetComponent<Button>().interactable);
			}
		}

		[Fact]
		public void ARequestTheServerRefusesIsNotSentAgainButGoesToItsCallersErrorHandler()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().hardCurrency = 0;
				MainContext context = host.EnterMap();
				System.Collections.Generic.List<bool> alerts = new System.Collections.Generic.List<bool>();
				context.dispatcher.BindCallback(NetworkEvent.TIMEOUT_ALERT, evt => alerts.Add(((NetworkEvent)evt).reset));
				bool refused = false;

				context.GetService<Prisaro.Service.NetworkService>().SendRequest(NetworkRouteName.SHOPITEM_UNLOCK, new object[] { context.GetModel<UserModel>().playerId }, (Action<Json.Parser.JSON>)null, delegate { refused = true; });

				Assert.True(host.RunUntil(() => refused));
				Assert.DoesNotContain(false, alerts);
			}
		}

		[Fact]
		public void APopupWhoseViewIsMissingLeavesNoEntryThatClearingTheStackHangsOn()
		{
			Assert.Throws<NullReferenceException>(() => UIManager.PopupManager.instance.PushView(UIManager.PopupId.CUSTOM_PLACE_GUIDE_POPUP));
			System.Threading.Thread clearing = new System.Threading.Thread(UIManager.PopupManager.instance.ClearStack);
			clearing.Start();
			Assert.True(clearing.Join(1000));
			Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
		}

		[Fact]
		public void TheBuyButtonsAreLockedWhileAPurchaseAwaitsItsConfirmationAndFreedWhenItIsCancelled()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				StandardPopup confirmation = Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION);
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				StoreItemUI item = (StoreItemUI)Visible(panel)[1];

				Click(((StoreItemUI)Visible(panel)[0]).buyButton);
				Assert.False(item.buyButton.interactable);
				Click(confirmation.cancelButton);
				Assert.True(item.buyButton.interactable);
				Assert.Equal(0, context.GetModel<InventoryModel>().GetItemQuantity(3002));
			}
		}

		[Fact]
		public void ItemsBeyondThePanelsSlotsArePagedAndASwipeShowsTheNextPage()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context, 2);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				Toggle[] pages = GameHost.Field<GameObject>(panel, "_pageRootGO").transform.GetComponentsInChildren<Toggle>(true);
				Assert.Equal(new[] { "Straw hat", "Riding helmet" }, VisibleNames(panel));
				Assert.Equal(2, pages.Length);

				UIManager.InputSystem.InputEngine.instance.Press(new Vector2(Screen.width * 0.8f, Screen.height * 0.3f));
				UIManager.InputSystem.InputEngine.instance.Move(new Vector2(Screen.width * 0.8f - 100f, Screen.height * 0.3f));
				UIManager.InputSystem.InputEngine.instance.Release(new Vector2(Screen.width * 0.8f - 100f, Screen.height * 0.3f));

				Assert.Equal(new[] { "Top hat" }, VisibleNames(panel));
				Assert.True(pages[1].isOn);
				Assert.False(pages[0].isOn);
				panel.gameObject.SetActive(false);
				panel.gameObject.SetActive(true);
				EngineLoop.Frame();
				Assert.Equal(2, GameHost.Field<GameObject>(panel, "_pageRootGO").transform.childCount);
			}
		}

		[Fact]
		public void TheCyclicStoreShowsItsSlotsIsRefreshedSellsACyclicItemUnlocksASlotAndCountsItsTime()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.hardCurrency = 30;
				MainContext context = host.EnterMap();
				StandardPopup confirmation = Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION);
				StoreActivableRootMediator root = Mediator<StoreActivableRootMediator>();
				Fill(root, true);
				root.gameObject.SetActive(true);
				CyclicStoreTimerMediator timer = Mediator<CyclicStoreTimerMediator>();
				Fill(timer, true);
				timer.gameObject.SetActive(true);
				Button refresh = Wired(timer.gameObject, timer.RefreshCyclicStore);
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context);
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.STORE));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_MAIN_STATE, InventoryUIMainState.CYCLIC_SHOP_TAB));
				StoreModel store = context.GetModel<StoreModel>();

				Assert.True(GameHost.Field<GameObject>(root, "_cyclicShopTimerRoot").activeSelf);
				Assert.Equal(new[] { "Jumping potion", "Long mane", "Bay coat" }, VisibleNames(panel));
				StoreItemUI bought = (StoreItemUI)Visible(panel)[0];
				StoreItemUI unlockable = (StoreItemUI)Visible(panel)[1];
				Assert.True(bought.genericRoot.activeSelf);
				Assert.True(unlockable.unlockRoot.activeSelf);
				Assert.Equal("5", unlockable.unlockPriceText.text);

				Click(refresh);
				Click(confirmation.validationButton);
				Assert.True(host.RunUntil(() => store.cyclicStoreItems[0].itemId == 5202));
				Assert.Equal(new[] { "White markings", "Jumping potion", "Long mane" }, VisibleNames(panel));
				Assert.Equal(20, player.hardCurrency);

				CategoryTexts(panel, "HORSE_COAT");
				Click(bought.buyButton);
				Assert.Equal("White markings (Coats)", Text(confirmation, "Title").text);
				Click(confirmation.validationButton);
				Assert.True(host.RunUntil(() => context.GetModel<InventoryModel>().GetItemQuantity(5202) == 1));
				Assert.True(bought.unavailableRoot.activeSelf);
				Assert.Equal(1, player.items[5202]);
				Assert.Equal(200, player.softCurrency);

				Click(unlockable.unlockButton);
				Click(confirmation.validationButton);
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
				Assert.True(host.RunUntil(() => store.cyclicStoreItems[1].isUnlocked));
				Assert.True(unlockable.genericRoot.activeSelf);
				Assert.Equal(1, player.cyclicUnlocked);
				Assert.Equal(15, player.hardCurrency);

				Text timerText = GameHost.Field<Text>(timer, "_timerText");
				string time = timerText.text;
				Assert.True(host.RunUntil(() => timerText.text != time));

				// an unlock that the server refuses leaves the store's buttons usable
				player.hardCurrency = 0;
				Click(((StoreItemUI)Visible(panel)[2]).unlockButton);
				Click(confirmation.validationButton);
				AnsweredAll(host, context);
				Assert.False(store.cyclicStoreItems[2].isUnlocked);
				Buy(host, panel, 1, confirmation);
				Assert.True(host.RunUntil(() => player.items.ContainsKey(store.cyclicStoreItems[1].itemId)));
			}
		}

		[Fact]
		public void AnInAppPurchaseFromThePrimaryStoreButtonGivesNothingUnpaidAndWhatItHoldsOncePaid()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				InAppPurchasePopup information = Popup<InAppPurchasePopup>(PopUpNames.IN_APP_PURCHASE_INFORMATIVE);
				StandardPopup loading = Popup<StandardPopup>(PopUpNames.LOADING);
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_MAIN_STATE, InventoryUIMainState.PACK_TAB));
				StoreItemUI pack = (StoreItemUI)Visible(panel)[0];
				GameServer.Player player = host.server.game.players[0];

				Assert.Equal("Purse of gems", pack.itemName);
				Assert.Equal("4.99 EUR", pack.priceUI.priceText.text);
				Click(pack.buyButton);
				Assert.Same(information, UIManager.PopupManager.instance.GetCurrentView());
				Assert.Equal(information.translations.CANCEL_TITLE_TUPLE.key, Text(information, "Title").text);
				Click(information.validationButton);
				AnsweredAll(host, context);
				Assert.Equal(12, player.hardCurrency);
				Assert.False(player.items.ContainsKey(3003));

				MSDK.PrimaryStore_SetPaid("pack.gems");
				Click(pack.buyButton);
				Assert.True(loading.root.activeSelf);
				Assert.True(host.RunUntil(() => context.GetModel<CurrencyModel>().hardCurrency == 62));
				Assert.Equal(62, player.hardCurrency);
				Assert.Equal(0, context.GetModel<InventoryModel>().GetItemQuantity(3003));
				Assert.False(loading.root.activeSelf);
				Assert.Same(information, UIManager.PopupManager.instance.GetCurrentView());
				Assert.Equal(information.translations.SUCCESS_TITLE_TUPLE.key, Text(information, "Title").text);
			}
		}

		[Fact]
		public void TheTimedPackIsOfferedAtEachStartAfterTheRatingLeftUnpaidOrClosedTheQueueEndsAndOncePaidItGivesWhatItHolds()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.profile["story_quest_id"] = 1;
				PlayerPrefs.SetInt(Prisaro.Controller.CheckRatingPopupController.PREF_RATING_STARTS, 2);
				PlayerPrefs.SetInt(Prisaro.Controller.CheckRatingPopupController.PREF_RATING_ANSWERED, 0);
				MainContext context = host.EnterMap();
				RatingGamePopup rating = Popup<RatingGamePopup>(PopUpNames.RATING_GAME);
				TimedPackPopup popup = TimedPackPopups();
				InAppPurchasePopup information = (InAppPurchasePopup)UIManager.PopupManager.instance.GetView((int)PopUpNames.IN_APP_PURCHASE_INFORMATIVE);
				RewardTests.PutManagers();

				Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == rating));
				Click(rating.blockPopupButton);
				Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == popup));
				Assert.Equal("2.50 EUR", GameHost.Field<Text>(popup, "_priceText").text);
				Assert.Equal("5.00 EUR", GameHost.Field<Text>(popup, "_originalPriceText").text);
				Assert.Equal("50%", GameHost.Field<Text>(popup, "_pourcentageText").text);
				Assert.Equal("x 200", popup.packItemUIs[0].amountText.text);
				Assert.EndsWith("Riding helmet", popup.packItemUIs[1].nameText.text);
				string time = GameHost.Field<Text>(popup, "_packTimerText").text;
				Assert.True(host.RunUntil(() => GameHost.Field<Text>(popup, "_packTimerText").text != time));

				Click(popup.validationButton);
				Assert.Same(information, UIManager.PopupManager.instance.GetCurrentView());
				Click(information.validationButton);
				Assert.Same(popup, UIManager.PopupManager.instance.GetCurrentView());
				Click(popup.cancelButton);
				Assert.True(host.RunUntil(() => context.GetModel<ApplicationModel>().applicationState == ApplicationState.IN_GAME));
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
				Assert.False(popup.root.activeSelf);
				Assert.Equal(1u, player.timedPackId);

				// the game's next run
				Ownion.Context.ContextHandler.GetInstance().ResetSingletonModel();
				context = host.EnterMap();
				popup = TimedPackPopups();
				information = (InAppPurchasePopup)UIManager.PopupManager.instance.GetView((int)PopUpNames.IN_APP_PURCHASE_INFORMATIVE);
				RewardTests.PutManagers();
				Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == popup));
				MSDK.PrimaryStore_SetPaid("pack.timed");
				Click(popup.validationButton);
				Assert.True(host.RunUntil(() => context.GetModel<ApplicationModel>().applicationState == ApplicationState.IN_GAME));
				Assert.Same(information, UIManager.PopupManager.instance.GetCurrentView());
				Assert.Null(context.GetModel<TimedPackModel>().PeekPlayerTimedPack());
				Assert.Equal(0u, player.timedPackId);
				Assert.Equal(0, player.items[3004]);
				Assert.Equal(1, player.items[1001]);
				Assert.Equal(1, context.GetModel<InventoryModel>().GetItemQuantity(1001));
				Assert.Equal(540, context.GetModel<CurrencyModel>().softCurrency);
			}
		}

		[Fact]
		public void GiftsChosenAfterTheFriendAreSentFromTheInventoryAndFromTheStoreButNotToAFullBoxNorWithTooLittleCurrency()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.items[1001] = 1;
				player.hardCurrency = 3;
				host.server.game.Answer(new GameServer.Call("GAME_FIRSTCONNECTION", new string[0], new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("federated_id", "friend")), null));
				GameServer.Player friend = host.server.game.players[1];
				MainContext context = host.EnterMap();
				SendGiftMediator sendGift = Mediator<SendGiftMediator>();
				sendGift.gameObject.SetActive(true);
				GiftBoxSendGiftCutView cut = Popup<GiftBoxSendGiftCutView>(PopUpNames.SEND_GIFT_CUT);
				ConfirmSendGiftPopup confirmation = Popup<ConfirmSendGiftPopup>(PopUpNames.CONFIRM_SEND_GIFT);
				GetCurrencyPopup getCurrency = Popup<GetCurrencyPopup>(PopUpNames.GET_CURRENCY);
				StandardPopup boxFull = Popup<StandardPopup>(PopUpNames.INFORMATIVE);
				GiftFromInventoryItemPanelMediator inventoryPanel = StorePanel<GiftFromInventoryItemPanelMediator, GiftInventoryItemUI>(context);
				GiftFromStoreItemPanelMediator storePanel = StorePanel<GiftFromStoreItemPanelMediator, GiftStoreItemUI>(context);
				PlayerData receiver = new PlayerData();
				receiver.playerId = friend.id;
				receiver.name = "Friend";
				ApplicationModel application = context.GetModel<ApplicationModel>();
				Button otherFromInventory = Wired(cut.root, cut.OnClickOtherItemFromInventory);
				Button otherFromStore = Wired(cut.root, cut.OnClickOtherItemFromStore);

				context.dispatcher.Dispatch(new OpenSendGiftPopupEvent(OpenSendGiftPopupEvent.OPEN_POPUP, receiver));
				Assert.Same(cut, UIManager.PopupManager.instance.GetCurrentView());
				Click(otherFromInventory);
				Assert.Equal(ApplicationState.GIFT_FROM_INVENTORY, application.applicationState);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE, InventoryUISubState.RIDER_HAT));
				Assert.Equal(new[] { "Riding helmet" }, VisibleNames(inventoryPanel));
				Click(((GiftInventoryItemUI)Visible(inventoryPanel)[0]).giftButton);
				Assert.Same(confirmation, UIManager.PopupManager.instance.GetCurrentView());
				Click(confirmation.cancelButton);
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
				Assert.Equal(ApplicationState.GIFT_FROM_INVENTORY, application.applicationState);
				Click(((GiftInventoryItemUI)Visible(inventoryPanel)[0]).giftButton);
				Click(confirmation.validationButton);
				Assert.True(host.RunUntil(() => context.GetModel<InventoryModel>().GetItemQuantity(1001) == 0));
				Assert.Single(friend.gifts);
				Assert.Equal(0, player.items[1001]);
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());

				context.dispatcher.Dispatch(new OpenSendGiftPopupEvent(OpenSendGiftPopupEvent.OPEN_POPUP, receiver));
				Click(otherFromStore);
				Assert.Equal(ApplicationState.GIFT_FROM_STORE, application.applicationState);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				Click(((GiftStoreItemUI)Visible(storePanel)[0]).buyButton);
				Assert.Equal("90", confirmation.priceUI.priceText.text);
				Click(confirmation.validationButton);
				Assert.True(host.RunUntil(() => context.GetModel<CurrencyModel>().softCurrency == 210));
				Assert.Equal(2, friend.gifts.Count);
				Assert.Equal(210, player.softCurrency);

				host.server.game.data.giftBoxCapacity = 2;
				context.dispatcher.Dispatch(new OpenSendGiftPopupEvent(OpenSendGiftPopupEvent.OPEN_POPUP, receiver));
				Click(otherFromStore);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				Click(((GiftStoreItemUI)Visible(storePanel)[0]).buyButton);
				Click(confirmation.validationButton);
				Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == boxFull));
				Click(boxFull.validationButton);
				Assert.Same(confirmation, UIManager.PopupManager.instance.GetCurrentView());
				Assert.False(confirmation.loadingRoot.activeSelf);
				Assert.Equal(2, friend.gifts.Count);
				Assert.Equal(210, player.softCurrency);

				context.dispatcher.Dispatch(new OpenSendGiftPopupEvent(OpenSendGiftPopupEvent.OPEN_POPUP, receiver));
				Click(otherFromStore);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				Click(((GiftStoreItemUI)Visible(storePanel)[2]).buyButton);
				Click(confirmation.validationButton);
				Assert.Same(getCurrency, UIManager.PopupManager.instance.GetCurrentView());
				AnsweredAll(host, context);
				Assert.Equal(2, friend.gifts.Count);
				Assert.Equal(3, player.hardCurrency);
			}
		}

		[Fact]
		public void AHorseBoughtInTheStoreIsAddedNamedAndRiddenWithItsStatsButNoneBeyondTheMostHorses()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.horses[0].skillpoints = new int[] { 500, 500, 500 };
				for (uint id = 100; id < HorsesModel.MAX_HORSE_COUNT + 98; id++)
				{
					GameServer.Horse stabled = new GameServer.Horse(id);
					stabled.inPaddock = false;
					player.horses.Add(stabled);
				}
				MainContext context = host.EnterMap();
				PlayerModel rider = context.GetModel<PlayerModel>();
				HorsesModel horses = context.GetModel<HorsesModel>();
				Assert.True(rider.maxStamina > 0f);
				Assert.Equal(rider.maxStamina, rider.stamina);
				StandardPopup confirmation = Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION);
				StandardPopup informative = Popup<StandardPopup>(PopUpNames.INFORMATIVE);
				ChangeHorseNamePopupView naming = Popup<ChangeHorseNamePopupView>(PopUpNames.CHANGE_HORSE_NAME);
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_MAIN_STATE, InventoryUIMainState.HORSE_TAB));

				Buy(host, panel, 0, confirmation);
				Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == naming));
				Assert.Equal(HorsesModel.MAX_HORSE_COUNT, horses.GetHorsesCount());
				Assert.Equal(50, player.softCurrency);
				GameServer.Horse bought = player.horses[HorsesModel.MAX_HORSE_COUNT - 1];
				naming.nameInputField.text = "Comet";
				Click(naming.rideButton);
				Assert.Same(horses.GetHorseById(bought.id), rider.currentHorse);
				Assert.Equal(10f, rider.maxStamina);
				Assert.True(host.RunUntil(() => player.activeHorseId == bought.id && bought.name == "Comet"));

				Click(((StoreItemUI)Visible(panel)[0]).buyButton);
				Assert.Same(informative, UIManager.PopupManager.instance.GetCurrentView());
				AnsweredAll(host, context);
				Assert.Equal(HorsesModel.MAX_HORSE_COUNT, player.horses.Count);
				Assert.Equal(50, player.softCurrency);
			}
		}

		// The requests are answered in turn: once one sent now is answered, those sent before are.
		internal static void AnsweredAll(GameHost host, MainContext context)
		{
			bool answered = false;
			context.GetService<Prisaro.Service.NetworkService>().SendRequest(NetworkRouteName.SHOP_INDEX, new object[] { context.GetModel<UserModel>().playerId }, delegate { answered = true; });
			Assert.True(host.RunUntil(() => answered));
		}

		private static void Buy(GameHost host, StoreItemPanelMediator panel, int index, StandardPopup confirmation)
		{
			Click(((StoreItemUI)Visible(panel)[index]).buyButton);
			Assert.Same(confirmation, UIManager.PopupManager.instance.GetCurrentView());
			Click(confirmation.validationButton);
		}

		private static void Click(Button button)
		{
			Assert.True(button.interactable);
			EngineLoop.Press(button.gameObject);
		}

		// A button under a view that the scene wires to a handler
		private static Button Wired(GameObject view, UnityEngine.Events.UnityAction handler)
		{
			Button button = new GameObject("Button").AddComponent<Button>();
			button.transform.SetParent(view.transform);
			GameHost.Wire(button, handler);
			return button;
		}

		internal static T Popup<T>(PopUpNames id) where T : StandardPopup
		{
			T popup = (T)Part(typeof(T));
			popup.nameId = id;
			foreach (string text in new[] { "Title", "ContentText", "Price" })
			{
				Child(popup, new GameObject(text)).AddComponent<Text>();
			}
			return popup;
		}

		// The popups that a timed pack's offer opens, as the UI scene holds them
		private static TimedPackPopup TimedPackPopups()
		{
			TimedPackPopup popup = Popup<TimedPackPopup>(PopUpNames.TIMED_PACK);
			for (int i = 0; i < 3; i++)
			{
				Part(typeof(TimedPackItemUI)).transform.SetParent(GameHost.Field<Transform>(popup, "_timedPackItemUIRoot"));
			}
			Popup<InAppPurchasePopup>(PopUpNames.IN_APP_PURCHASE_INFORMATIVE);
			Popup<StandardPopup>(PopUpNames.LOADING);
			return popup;
		}

		private static Text Text(Component popup, string name)
		{
			return Array.Find(popup.GetComponentsInChildren<Text>(true), text => text.gameObject.name == name);
		}

		// The translation assets of a store panel as the scene holds them: the buying confirmation names the item and a category.
		private static void CategoryTexts(StoreItemPanelMediator panel, string category)
		{
			OwnionLang.Type.TranslationTuple tuple = GameHost.Field<OwnionLang.Type.TranslationTuple>(GameHost.Field<Prisaro.Asset.ItemSubCategoryTranslations>(panel, "_itemTranslations"), category + "_TUPLE");
			tuple.file = "Items";
			tuple.key = category;
			GameHost.Field<Prisaro.Asset.BuyingConfirmationTranslations>(panel, "_buyingConfirmationTranslations").BUYING_CONFIRMATION_CONTENT_TUPLE.key = "{:itemName} ({:itemCategory})";
		}

		// A sub-category's entry of the store's drop-down menu, its sale icon beside it.
		private static DropDownEntryIconSalesMediator SalesEntry(InventoryUISubState subState)
		{
			DropDownEntryIconSalesMediator entry = Mediator<DropDownEntryIconSalesMediator>();
			GameHost.SetSerialized(entry, "_icon", new GameObject("SaleIcon"));
			entry.inventoryUISubState = subState;
			entry.gameObject.SetActive(true);
			EngineLoop.Frame();
			return entry;
		}

		private static ItemUIBase[] Visible(AbstractItemPanelMediator panel)
		{
			return GameHost.Field<System.Collections.Generic.List<ItemUIBase>>(panel, "_itemUIs").FindAll(ui => ui.gameObject.activeSelf).ToArray();
		}

		private static string[] VisibleNames(AbstractItemPanelMediator panel)
		{
			return Array.ConvertAll(Visible(panel), ui => ui.itemName);
		}

		private static TPanel StorePanel<TPanel, TItemUI>(MainContext context) where TPanel : AbstractItemPanelMediator where TItemUI : ItemUIBase
		{
			return StorePanel<TPanel, TItemUI>(context, 6);
		}

		private static TPanel StorePanel<TPanel, TItemUI>(MainContext context, int itemMaxCount) where TPanel : AbstractItemPanelMediator where TItemUI : ItemUIBase
		{
			GameObject prefab = Part(typeof(TItemUI)).gameObject;
			prefab.SetActive(false);
			TPanel panel = Mediator<TPanel>();
			InventoryTests.Panel(panel, prefab, itemMaxCount);
			panel.gameObject.SetActive(true);
			EngineLoop.Frame();
			return panel;
		}

		// A mediator on an inactive game object, its serialized assets filled as the scene holds them, and the
		// view parts it reads beside it; the caller sets its scene references and activates it.
		private static T Mediator<T>(params System.Type[] parts) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			foreach (System.Type part in parts)
			{
				go.AddComponent(part);
			}
			T mediator = (T)go.AddComponent(typeof(T));
			Fill(mediator, false);
			return mediator;
		}

		// A view part with its own parts (buttons, texts, images, roots) below it, as a prefab holds them.
		internal static Component Part(System.Type type)
		{
			Component part = new GameObject(type.Name).AddComponent(type);
			Fill(part, true);
			return part;
		}

		private static void Fill(Component component, bool parts)
		{
			for (System.Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(FIELDS))
				{
					if (field.GetValue(component) != null || (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)))
					{
						continue;
					}
					object value = null;
					if (typeof(ScriptableObject).IsAssignableFrom(field.FieldType) || field.FieldType.Name == "TranslationTuple")
					{
						value = Activator.CreateInstance(field.FieldType);
					}
					else if (parts && field.FieldType == typeof(GameObject))
					{
						value = Child(component, new GameObject(field.Name));
					}
					else if (parts && field.FieldType == typeof(Transform))
					{
						value = Child(component, new GameObject(field.Name)).transform;
					}
					else if (parts && typeof(Component).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(Animator))
					{
						Component child = Part(field.FieldType);
						child.name = field.Name;
						child.gameObject.name = field.Name;
						Child(component, child.gameObject);
						value = child;
					}
					field.SetValue(component, value);
				}
			}
		}

		private static GameObject Child(Component parent, GameObject child)
		{
			child.transform.SetParent(parent.transform);
			return child;
		}
	}
}
