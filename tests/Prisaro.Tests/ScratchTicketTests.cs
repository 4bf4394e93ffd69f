using System;
using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;
using UIManager.InputSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class ScratchTicketTests
	{
		private static void Child(Component parent, string name)
		{
			new GameObject(name).AddComponent<Text>().transform.SetParent(parent.transform);
		}

		private static Texture2D Texture(int size, Color color)
		{
			Texture2D texture = new Texture2D(size, size, TextureFormat.ARGB32, false);
			Color[] pixels = new Color[size * size];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = color;
			}
			texture.SetPixels(pixels);
			return texture;
		}

		// A finger rubbing a tile of the ticket (three tiles of 100 x 100 from the ticket's corner) row by row.
		private static void Rub(int tile)
		{
			InputEngine.instance.Press(new Vector2(tile * 100 + 10, 10));
			for (int y = 10; y < 100; y += 10)
			{
				for (int x = 10; x < 100; x += 10)
				{
					InputEngine.instance.Move(new Vector2(tile * 100 + x, y));
				}
			}
			InputEngine.instance.Release(new Vector2(tile * 100 + 90, 90));
		}

		private static ScratchTicketTilesMediator Tiles()
		{
			return RewardTests.Put<ScratchTicketTilesMediator>(new GameObject("Ticket tiles"), delegate(ScratchTicketTilesMediator tiles)
			{
				HorizontalLayoutGroup layout = new GameObject("Ticket images").AddComponent<HorizontalLayoutGroup>();
				((RectTransform)layout.transform).sizeDelta = new Vector2(300f, 100f);
				((RectTransform)layout.transform).pivot = Vector2.zero;
				GameHost.SetSerialized(tiles, "_ticketImagesLayout", layout);
				GameHost.SetSerialized(tiles, "_scratchKernel", Texture(8, Color.white));
				Sprite symbol = new Sprite();
				symbol.texture = Texture(256, Color.white);
				foreach (string sprite in new[] { "_horseSaphirMaskSprite", "_horseGoldenMaskSprite", "_horseWoodMaskSprite", "_horseShoeSprite" })
				{
					GameHost.SetSerialized(tiles, sprite, symbol);
				}
				for (int i = 0; i < 3; i++)
				{
					GameHost.Field<List<Image>>(tiles, "_ticketImages").Add(new GameObject("Tile " + i).AddComponent<Image>());
					GameHost.Field<List<Material>>(tiles, "_ticketMaterials").Add(new Material());
					GameHost.Field<List<Texture2D>>(tiles, "_silverScratchableBackgroundTextures").Add(Texture(8, Color.white));
					GameHost.Field<List<Texture2D>>(tiles, "_goldenScratchableBackgroundTextures").Add(Texture(8, Color.white));
				}
			});
		}

		// The ticket's view as its scene holds it, each price on its button.
		private static ScratchTicketMediator Ticket()
		{
			return RewardTests.Put<ScratchTicketMediator>(new GameObject("Scratch ticket"), delegate(ScratchTicketMediator mediator)
			{
				GameHost.SetSerialized(mediator, "_scratchTicketTilesMediator", Tiles());
				foreach (string button in new[] { "_purchaseGoldenTicketButton", "_purchaseSilverTicketButton" })
				{
					Child(GameHost.Field<Button>(mediator, button), "Price");
				}
				for (int i = 0; i < ScratchTicketModel.REWARD_SYMBOLS_COMBINATIONS.Count; i++)
				{
					RewardTests.Put<ScratchTicketRewardView>(new GameObject("Reward " + i), delegate(ScratchTicketRewardView reward) { GameHost.Field<List<Sprite>>(reward, "_symbolSprites").AddRange(new Sprite[4]); }).transform.SetParent(GameHost.Field<GameObject>(mediator, "_rewardRootGameObject").transform);
				}
			});
		}

		[Fact]
		public void TheTicketsTimersEndOrAreSkippedAndABoughtTicketScratchedTileByTileGivesItsRewardShownInTheInformativePopup()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.hardCurrency = 100;
				MainContext context = host.EnterMap();
				player.scratchTicketTimers[1] = GameServer.Game.now - 3598;
				StandardPopup confirmation = RewardTests.Put<StandardPopup>(new GameObject("Buying confirmation"), delegate(StandardPopup popup) { popup.nameId = PopUpNames.BUYING_CONFIRMATION; });
				ScratchTicketInformativePopup congratulation = RewardTests.Put<ScratchTicketInformativePopup>(new GameObject("Congratulation"), delegate(ScratchTicketInformativePopup popup)
				{
					popup.nameId = PopUpNames.SCRATCH_TICKET_INFORMATIVE;
					Child(popup, "CurrencyText");
				});
				ScratchTicketMediator ticket = Ticket();
				ScratchTicketModel model = context.GetModel<ScratchTicketModel>();
				ScratchTicketTimerView silver = GameHost.Field<ScratchTicketTimerView>(ticket, "_silverTimerView");
				Button buySilver = GameHost.Field<Button>(ticket, "_purchaseSilverTicketButton");
				Assert.True(host.RunUntil(() => model.silverTicketSoftCurrencyPrice == 100));
				Assert.Equal("100", buySilver.transform.GetChild(0).GetComponent<Text>().text);
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.SCRATCH_TICKET_FIRST_STEP));
				Assert.True(host.RunUntil(() => silver.isRunning));
				Assert.False(buySilver.gameObject.activeSelf);
				Assert.True(host.RunUntil(() => !silver.gameObject.activeSelf));
				Assert.Equal(-1, model.timers[1]);
				Assert.True(buySilver.gameObject.activeSelf);
				Assert.True(host.RunUntil(() => player.scratchTicketTimers[1] + 3600 <= GameServer.Game.now));

				EngineLoop.Press(buySilver.gameObject);
				Assert.Same(confirmation, PopupManager.instance.GetCurrentView());
				EngineLoop.Press(confirmation.validationButton.gameObject);
				Assert.True(host.RunUntil(() => GameHost.Field<GameObject>(ticket, "_secondStepRootGameObject").activeSelf));
				Assert.Equal("500", GameHost.Field<Text>(GameHost.Field<GameObject>(ticket, "_rewardRootGameObject").transform.GetChild(0).GetComponent<ScratchTicketRewardView>(), "_currencyText").text);
				Prisaro.Type.ScratchTicketReward won = model.reward;
				Assert.Contains(model.rewards, reward => reward.softCurrency == won.softCurrency && reward.hardCurrency == won.hardCurrency);
				ScratchTicketTilesMediator tiles = GameHost.Field<ScratchTicketTilesMediator>(ticket, "_scratchTicketTilesMediator");
				bool[] controls = GameHost.Field<bool[]>(tiles, "_controlScratched");
				Rub(0);
				Assert.Equal(new[] { true, false, false }, controls);
				Rub(1);
				Rub(2);
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == congratulation));
				Assert.Equal(won.hardCurrency.ToString(), congratulation.transform.GetChild(0).GetComponent<Text>().text);
				Assert.Equal(200 + won.softCurrency, player.softCurrency);
				Assert.Equal(100 + won.hardCurrency, player.hardCurrency);
				EngineLoop.Press(congratulation.validationButton.gameObject);
				Assert.True(GameHost.Field<GameObject>(ticket, "_firstStepRootGameObject").activeSelf);
				Assert.True(silver.isRunning);
				Assert.False(buySilver.gameObject.activeSelf);

				EngineLoop.Press(silver.skipButton.gameObject);
				Assert.Same(confirmation, PopupManager.instance.GetCurrentView());
				EngineLoop.Press(confirmation.validationButton.gameObject);
				Assert.True(host.RunUntil(() => player.scratchTicketTimers[1] == -1 && !silver.gameObject.activeSelf));
				Assert.Equal(40 + won.hardCurrency, player.hardCurrency);
				Assert.True(buySilver.gameObject.activeSelf && buySilver.interactable);
			}
		}

		[Fact]
		public void AGoldenTicketLeftUnpaidAndASilverTicketRefusedForTooLittleSoftCurrencyLeaveTheTicketsToBuyAndAPaidGoldenTicketIsBought()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.softCurrency = 90;
				MainContext context = host.EnterMap();
				StandardPopup confirmation = RewardTests.Put<StandardPopup>(new GameObject("Buying confirmation"), delegate(StandardPopup popup) { popup.nameId = PopUpNames.BUYING_CONFIRMATION; });
				GetCurrencyPopup getCurrency = RewardTests.Put<GetCurrencyPopup>(new GameObject("Get currency"), delegate(GetCurrencyPopup popup) { popup.nameId = PopUpNames.GET_CURRENCY; });
				InAppPurchasePopup information = StoreTests.Popup<InAppPurchasePopup>(PopUpNames.IN_APP_PURCHASE_INFORMATIVE);
				StoreTests.Popup<StandardPopup>(PopUpNames.LOADING);
				ScratchTicketMediator ticket = Ticket();
				Button buySilver = GameHost.Field<Button>(ticket, "_purchaseSilverTicketButton");
				Button buyGolden = GameHost.Field<Button>(ticket, "_purchaseGoldenTicketButton");
				Assert.True(host.RunUntil(() => buySilver.transform.GetChild(0).GetComponent<Text>().text == "100"));
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.SCRATCH_TICKET_FIRST_STEP));
				Assert.True(buySilver.interactable);
				Assert.True(buyGolden.interactable);
				Assert.Equal("1.99 EUR", buyGolden.transform.GetChild(0).GetComponent<Text>().text);

				EngineLoop.Press(buyGolden.gameObject);
				Assert.False(buyGolden.interactable);
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == information));
				Assert.True(buyGolden.interactable && buySilver.interactable);
				EngineLoop.Press(information.validationButton.gameObject);
				Assert.Null(PopupManager.instance.GetCurrentView());
				Assert.Equal(12, player.hardCurrency);

				EngineLoop.Press(buySilver.gameObject);
				Assert.False(buySilver.interactable);
				EngineLoop.Press(confirmation.validationButton.gameObject);
				Assert.Same(getCurrency, PopupManager.instance.GetCurrentView());

				Assert.True(host.RunUntil(() => buySilver.interactable && context.GetService<Prisaro.Service.NetworkService>().paused));
				Assert.True(GameHost.Field<ScratchTicketTimerView>(ticket, "_goldenTimerView").skipButton.interactable);
				Assert.Equal(90, player.softCurrency);
				Assert.Equal(-1, context.GetModel<ScratchTicketModel>().timers[1]);
				Assert.True(GameHost.Field<GameObject>(ticket, "_firstStepRootGameObject").activeSelf);

				MSDK.PrimaryStore_SetPaid(ScratchTicketModel.IAP_IDENTIFIER);
				EngineLoop.Press(buyGolden.gameObject);
				Assert.True(host.RunUntil(() => GameHost.Field<GameObject>(ticket, "_secondStepRootGameObject").activeSelf));
				Assert.Same(information, PopupManager.instance.GetCurrentView());
				EngineLoop.Press(information.validationButton.gameObject);
				Assert.NotEqual(-1, player.scratchTicketTimers[0]);
				Assert.Equal(player.scratchTicketHardCurrency, context.GetModel<ScratchTicketModel>().reward.hardCurrency);
				Assert.Equal(90, player.softCurrency);
			}
		}
	}
}
