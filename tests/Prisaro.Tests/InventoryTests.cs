using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Mediator.Customization;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class InventoryTests
	{
		private CustomizationContext _customizationContext;
		private readonly List<string> _loaded = new List<string>();

		private static GameServer.Player Give(GameHost host, params uint[] itemIds)
		{
			GameServer.Player player = host.server.game.players.Count > 0 ? host.server.game.players[0] : host.CreatePlayer();
			foreach (uint itemId in itemIds)
			{
				player.items[itemId] = 1;
			}
			return player;
		}

		private static GameServer.Player WearingHats(GameHost host)
		{
			GameServer.Player player = Give(host, 4001, 4002);
			Give(host, 5001, 5002);
			player.riderItems.Add(4001);
			return player;
		}

		private static T Part<T>(GameObject parent, string name) where T : Component, new()
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			return go.AddComponent<T>();
		}

		private static T Mediator<T>(GameObject parent, params System.Type[] parts) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			if (parent != null)
			{
				go.transform.SetParent(parent.transform);
			}
			foreach (System.Type part in parts)
			{
				go.AddComponent(part);
			}
			return (T)go.AddComponent(typeof(T));
		}

		// The inventory as the customization scene holds it: its tabs, and its item panel whose item views carry
		// the equip mediator.
		private static InventoryItemPanelMediator Inventory(Ownion.Context.AbstractContext context, GameObject root)
		{
			GameHost.Unique<Camera, UniqueCameraMediator>("PaddockCamera", UniqueCameraId.PADDOCK);
			InventoryUIMediator inventory = Mediator<InventoryUIMediator>(null);
			GameHost.SetSerialized(inventory, "_previewContainerGO", new GameObject("Preview"));
			ItemTabHandlerMediator tabs = Mediator<ItemTabHandlerMediator>(inventory.gameObject, typeof(ToggleGroup));
			foreach (InventoryUIMainState state in new[] { InventoryUIMainState.RIDER_ITEM_TAB, InventoryUIMainState.HORSE_ITEM_TAB, InventoryUIMainState.CONSUMABLE_TAB })
			{
				ItemTabMediator tab = Mediator<ItemTabMediator>(tabs.gameObject, typeof(Image), typeof(Toggle));
				tab.mainState = state;
				Part<Text>(tab.gameObject, "Label");
				tab.gameObject.SetActive(true);
			}
			GameObject prefab = Prefab(typeof(InventoryItemUI));
			prefab.AddComponent<EquipItemMediator>();
			Panel(Mediator<InventoryItemPanelMediator>(inventory.gameObject), prefab, 6);
			inventory.transform.SetParent(root.transform);
			inventory.gameObject.SetActive(true);
			EngineLoop.Frame();
			return inventory.GetComponentsInChildren<InventoryItemPanelMediator>(true)[0];
		}

		// An item panel's serialized parts as the scene holds them: its item prefab, its page prefab and roots.
		internal static void Panel(AbstractItemPanelMediator panel, GameObject prefab, int itemMaxCount)
		{
			GameObject page = new GameObject("Page");
			page.AddComponent<Toggle>();
			page.SetActive(false);
			GameHost.SetSerialized(panel, "_itemMaxCount", itemMaxCount);
			GameHost.SetSerialized(panel, "_itemPrefabGO", prefab);
			GameHost.SetSerialized(panel, "_pagePrefabGO", page);
			GameHost.SetSerialized(panel, "_itemRootGO", new GameObject("Items"));
			GameObject pages = new GameObject("Pages");
			pages.AddComponent<ToggleGroup>();
			GameHost.SetSerialized(panel, "_pageRootGO", pages);
		}

		// A view's prefab: the view, and below it a game object for each of its public parts, filled the same way.
		private static GameObject Prefab(System.Type view)
		{
			GameObject prefab = new GameObject(view.Name);
			prefab.SetActive(false);
			Parts(prefab.AddComponent(view));
			return prefab;
		}

		private static void Parts(Component view)
		{
			foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
				{
					GameObject part = new GameObject(field.Name);
					part.transform.SetParent(view.transform);
					if (field.FieldType == typeof(GameObject))
					{
						field.SetValue(view, part);
					}
					else
					{
						Component component = part.AddComponent(field.FieldType);
						Parts(component);
						field.SetValue(view, component);
					}
				}
			}
		}

		private static uint[] Customized(Ownion.Context.AbstractContext context, CustomizationMediator customization, uint ownerId)
		{
			List<uint> itemIds = new List<uint>(context.GetModel<Prisaro.Model.Customization.CustomizationModel>().GetItemAssets(new Prisaro.Type.Customization.CustomizationOwner(customization, ownerId)).Keys);
			itemIds.Sort();
			return itemIds.ToArray();
		}

		private static List<ItemUIBase> ItemUIs(AbstractItemPanelMediator panel)
		{
			return GameHost.Field<List<ItemUIBase>>(panel, "_itemUIs");
		}

		private static string[] Visible(InventoryItemPanelMediator panel)
		{
			List<string> names = new List<string>();
			foreach (ItemUIBase itemUI in ItemUIs(panel))
			{
				if (itemUI.gameObject.activeSelf)
				{
					names.Add(itemUI.itemName + (((InventoryItemUI)itemUI).itemStateUI.equippedRoot.activeSelf ? " equipped" : string.Empty));
				}
			}
			return names.ToArray();
		}

		private static void Equip(InventoryItemPanelMediator panel, string name)
		{
			EngineLoop.Press(((InventoryItemUI)ItemUIs(panel).Find(itemUI => itemUI.gameObject.activeSelf && itemUI.itemName == name)).equipButton.gameObject);
		}

		private static void Customize(MainContext context)
		{
			context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.CUSTOMIZATION));
			EngineLoop.Frame();
		}

		private void SceneLoadedHandler(Scene scene, LoadSceneMode mode)
		{
			_loaded.Add(scene.name);
			if (scene.name == "FirstCustomizationScene")
			{
				_customizationContext = new GameObject(scene.name).AddComponent<CustomizationContext>();
			}
		}

		private CustomizationContext EnterFirstCustomization(GameHost host)
		{
			MainContext context = host.EnterMap();
			SceneManager.sceneLoaded += SceneLoadedHandler;
			context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.FIRST_CUSTOMIZATION));
			Assert.True(host.RunUntil(() => _customizationContext != null));
			SceneManager.sceneLoaded -= SceneLoadedHandler;
			return _customizationContext;
		}

		[Fact]
		public void TheInventoryOpensOnItsTabs()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = WearingHats(host);
				player.items[InventoryModel.TIER_UPGRADE_ID] = 2;
				player.items[3001] = 0;
				MainContext context = host.EnterMap();
				InventoryItemPanelMediator panel = Inventory(context, new GameObject("CustomizationScene"));
				Assert.False(panel.gameObject.activeSelf);

				Customize(context);

				Assert.True(panel.gameObject.activeSelf);
				Toggle[] tabs = panel.transform.parent.GetComponentsInChildren<Toggle>();
				Assert.True(tabs[0].isOn);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE, InventoryUISubState.RIDER_HAT));
				Assert.Equal(new[] { "No hat", "Beret", "Cowboy hat equipped" }, Visible(panel));
				EngineLoop.Press(tabs[1].gameObject);
				Assert.Equal(InventoryUIMainState.HORSE_ITEM_TAB, context.GetModel<InventoryUIModel>().inventoryMainState);
				Assert.False(tabs[0].isOn);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE, InventoryUISubState.HORSE_MANE));
				Assert.Equal(new[] { "Short mane equipped", "Long mane", "Braided mane" }, Visible(panel));
				EngineLoop.Press(tabs[2].gameObject);
				Assert.Equal(new[] { "Tier upgrade" }, Visible(panel));
				Assert.Equal("2", ((InventoryItemUI)ItemUIs(panel)[0]).counterText.text);
			}
		}

		[Fact]
		public void AnItemAndAColourVariantAreEquippedAndUnequippedOnTheRiderAndOnTheHorse()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = Give(host, 4001, 4002, 4101, 4102);
				Give(host, 5001, 5002, 5101, 5102);
				player.riderItems.AddRange(new uint[] { 4001, 4101 });
				player.horses[0].items.AddRange(new uint[] { 5001, 5101 });
				MainContext context = host.EnterMap();
				InventoryModel inventory = context.GetModel<InventoryModel>();
				uint horseId = player.horses[0].id;
				InventoryItemPanelMediator panel = Inventory(context, new GameObject("CustomizationScene"));
				ChangeCurrentHorseItemUIMediator mane = Mediator<ChangeCurrentHorseItemUIMediator>(null, typeof(Button));
				mane.subCategory = ItemSubCategoryType.MANE;
				mane.variantRootGO = new GameObject("Variants");
				GameHost.Wire(mane.GetComponent<Button>(), mane.OnItemChanged);
				mane.gameObject.SetActive(true);
				CustomizationMediator rider = Mediator<CustomizationMediator>(null);
				rider.gameObject.SetActive(true);
				Customize(context);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE, InventoryUISubState.RIDER_HAT));
				EngineLoop.Frame();

				ColorVariantUIMediator variants = Mediator<ColorVariantUIMediator>(null, typeof(ToggleGroup));
				for (int i = 0; i < 2; i++)
				{
					Part<Toggle>(variants.gameObject, "Variant").targetGraphic = Part<Image>(variants.gameObject, "Color");
				}
				variants.gameObject.SetActive(true);
				EngineLoop.Frame();

				Equip(panel, "Cowboy hat");
				Toggle[] toggles = variants.GetComponentsInChildren<Toggle>();
				Assert.True(toggles[0].isOn);
				EngineLoop.Press(toggles[1].gameObject);
				Assert.Equal(new uint[] { 4001, 4102 }, inventory.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID).ToArray());
				Assert.True(toggles[0].interactable);
				Assert.Equal(new uint[] { 4001, 4102 }, Customized(context, rider, InventoryModel.RIDER_OWNER_ID));
				Equip(panel, "Beret");
				Assert.Equal(new uint[] { 4102, 4002 }, inventory.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID).ToArray());
				Assert.Equal(new uint[] { 4002, 4102 }, Customized(context, rider, InventoryModel.RIDER_OWNER_ID));
				Assert.Equal(new[] { "No hat", "Beret equipped", "Cowboy hat" }, Visible(panel));

				EngineLoop.Press(mane.gameObject);
				Assert.Equal(new uint[] { 2, 4, 5301, 5002 }, inventory.GetEquippedItemIds(horseId).ToArray());
				EngineLoop.Press(mane.gameObject);
				Assert.Equal(new uint[] { 2, 4, 5301, 3 }, inventory.GetEquippedItemIds(horseId).ToArray());
				EngineLoop.Press(mane.gameObject);
				Assert.Equal(new uint[] { 2, 4, 5301, 5001, 5101 }, inventory.GetEquippedItemIds(horseId).ToArray());
				EngineLoop.Frame();
				EngineLoop.Press(mane.variantRootGO.transform.GetChild(1).GetComponent<Button>().gameObject);
				Assert.Equal(new uint[] { 2, 4, 5301, 5001, 5102 }, inventory.GetEquippedItemIds(horseId).ToArray());
			}
		}

		[Fact]
		public void TheRidersItemButtonCyclesTheRidersItemsOfItsSubCategory()
		{
			using (GameHost host = new GameHost())
			{
				WearingHats(host);
				MainContext context = host.EnterMap();
				InventoryModel inventory = context.GetModel<InventoryModel>();
				ChangeRiderItemUIMediator hat = Mediator<ChangeRiderItemUIMediator>(null, typeof(Button));
				hat.subCategory = ItemSubCategoryType.HAT;
				Button button = hat.GetComponent<Button>();
				button.onClick.AddListener(hat.OnItemChanged);
				hat.gameObject.SetActive(true);
				EngineLoop.Frame();
				Assert.True(button.interactable);

				EngineLoop.Press(button.gameObject);
				Assert.Equal(new uint[] { 4002 }, inventory.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID).ToArray());
				Assert.True(host.RunUntil(() => button.interactable));
				EngineLoop.Press(button.gameObject);
				Assert.Equal(new uint[] { 1 }, inventory.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID).ToArray());
				Assert.True(host.RunUntil(() => button.interactable));
				EngineLoop.Press(button.gameObject);
				Assert.Equal(new uint[] { 4001 }, inventory.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID).ToArray());
			}
		}

		[Fact]
		public void TheCurrentHorseChangedIsCustomizedWithItsItems()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = Give(host, 5001, 5002);
				player.horses[0].items.Add(5001);
				GameServer.Horse second = new GameServer.Horse(990);
				second.items.Add(5002);
				player.horses.Add(second);
				MainContext context = host.EnterMap();
				HorseCustomizationMediator horse = Mediator<HorseCustomizationMediator>(null);
				horse.gameObject.AddComponent<CurrentHorseChangeMediator>();
				horse.gameObject.SetActive(true);
				EngineLoop.Frame();
				CustomizationMediator customization = horse.GetComponent<CustomizationMediator>();
				Assert.Equal(player.horses[0].id, customization.ownerId);

				context.dispatcher.Dispatch(new MVCEvent<uint>(PlayerEvent.SWITCH_CURRENT_HORSE, 990));

				Assert.Equal(990u, customization.ownerId);
				Assert.Equal(new uint[] { 2, 4, 5002, 5301 }, Customized(context, customization, 990));
				Assert.True(host.RunUntil(() => player.activeHorseId == 990));
			}
		}

		[Fact]
		public void TheInventoryChangedIsSavedOnTheServerWhenItsTabOrTheCustomizationIsLeft()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = WearingHats(host);
				player.horses[0].items.Add(5001);
				uint horseId = player.horses[0].id;
				MainContext context = host.EnterMap();
				Mediator<Zentetro.Mediator.SyncInventoryWithDatabaseMediator>(null).gameObject.SetActive(true);
				Customize(context);

				context.dispatcher.Dispatch(new InventoryEvent(InventoryEvent.EQUIP_ITEM, InventoryModel.RIDER_OWNER_ID, 4001, 4002));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE, InventoryUIMainState.HORSE_ITEM_TAB));
				Assert.True(host.RunUntil(() => player.riderItems.Contains(4002)));
				context.dispatcher.Dispatch(new InventoryEvent(InventoryEvent.EQUIP_ITEM, horseId, 5001, 5002));
				Assert.Equal(new uint[] { 2, 3, 4, 5301, 5001 }, player.horses[0].items.ToArray());
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.PADDOCK));

				Assert.True(host.RunUntil(() => player.horses[0].items.Contains(5002)));
				Assert.Equal(new uint[] { 4002 }, player.riderItems.ToArray());
				Assert.Equal(new uint[] { 2, 4, 5301, 5002 }, player.horses[0].items.ToArray());

				Customize(context);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE, InventoryUIMainState.RIDER_ITEM_TAB));
				context.dispatcher.Dispatch(new InventoryEvent(InventoryEvent.UNEQUIP_ITEM, InventoryModel.RIDER_OWNER_ID, 4002));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE, InventoryUIMainState.HORSE_ITEM_TAB));
				Assert.True(host.RunUntil(() => player.riderItems.Count == 0));
			}
		}

		[Fact]
		public void AnItemWishedFromTheStorePanelIsSavedOnTheServerAndShownOnTheWishList()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = Give(host);
				MainContext context = host.EnterMap();
				WishListUIMediator wishList = Mediator<WishListUIMediator>(null);
				wishList._wishListTextComponent = Part<Text>(wishList.gameObject, "Wish");
				wishList._imagebackground = Part<Image>(wishList.gameObject, "Background");
				wishList.gameObject.SetActive(true);
				StoreItemPanelMediator panel = Mediator<StoreItemPanelMediator>(null);
				Panel(panel, Prefab(typeof(StoreItemUI)), 6);
				panel.gameObject.SetActive(true);
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.STORE));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				EngineLoop.Frame();
				Assert.Equal("Straw hat", ItemUIs(panel)[0].itemName);

				EngineLoop.Press(((StoreItemUI)ItemUIs(panel)[0]).wishButton.gameObject);

				Assert.True(host.RunUntil(() => (uint?)player.profile["item_wished_id"] == 3002));
				Assert.Equal("Straw hat", wishList._wishListTextComponent.text);
				Assert.True(wishList._wishListTextComponent.gameObject.activeSelf);
			}
		}

		[Fact]
		public void AWishSavedOnTheServerIsLoadedAtTheNextStart()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().profile["item_wished_id"] = 4002;

				MainContext context = host.EnterMap();

				Assert.Equal(4002u, context.GetModel<WishListModel>().wishedItemIdWrapper.id);
			}
		}

		[Fact]
		public void TheCustomizedHorseIsCompositedFromItsItemsTextures()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = Give(host, 5201, 5202);
				player.horses[0].items.AddRange(new uint[] { 5201, 5202 });
				CustomizationContext context = EnterFirstCustomization(host);
				HorseCustomizationMediator horse = Mediator<HorseCustomizationMediator>(null);
				GameHost.SetSerialized(horse, "_enableCompositing", true);
				Renderer body = Part<Renderer>(horse.gameObject, "Body");
				horse.gameObject.SetActive(true);

				CompositingModel compositing = context.GetModel<CompositingModel>();
				Assert.True(host.RunUntil(() => compositing.GetCompositedTextures(player.id, player.horses[0].id) != null));
				Assert.Equal("coat_bay", body.material.GetTexture(ShaderModel.PRIMARY_COAT_SHADER_PARAM).name);
				Assert.Equal("coat_white", body.material.GetTexture(ShaderModel.SECONDARY_COAT_SHADER_PARAM).name);
				Material quad = compositing.compositingQuadRenderer.sharedMaterial;
				Assert.Same(body.material.GetTexture(ShaderModel.PRIMARY_COAT_SHADER_PARAM), quad.GetTexture(ShaderModel.PRIMARY_COAT_SHADER_PARAM));
				Assert.Same(body.material.GetTexture(ShaderModel.SECONDARY_COAT_SHADER_PARAM), quad.GetTexture(ShaderModel.SECONDARY_COAT_SHADER_PARAM));
				Texture2D composited = compositing.GetCompositedTextures(player.id, player.horses[0].id)[0];
				Assert.Equal(4, composited.width);
				Assert.Null(compositing.compositingCamera.targetTexture);
			}
		}

		[Fact]
		public void AnItemAlreadyEquippedIsOnlySelectedAndAnItemAlreadyWishedIsNotSentAgain()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = Give(host, 4001);
				player.riderItems.Add(4001);
				MainContext context = host.EnterMap();
				InventoryModel inventory = context.GetModel<InventoryModel>();
				InventoryItemPanelMediator inventoryPanel = Inventory(context, new GameObject("CustomizationScene"));
				Customize(context);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE, InventoryUISubState.RIDER_HAT));
				EngineLoop.Frame();

				Equip(inventoryPanel, "Cowboy hat");
				Assert.Equal(4001u, inventory.selectedItemIdWrapper.id);
				Assert.Equal(new uint[] { 4001 }, inventory.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID).ToArray());

				StoreItemPanelMediator storePanel = Mediator<StoreItemPanelMediator>(null);
				Panel(storePanel, Prefab(typeof(StoreItemUI)), 6);
				storePanel.gameObject.SetActive(true);
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.STORE));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));
				EngineLoop.Frame();
				Button wish = ((StoreItemUI)ItemUIs(storePanel)[0]).wishButton;
				EngineLoop.Press(wish.gameObject);
				Assert.True(host.RunUntil(() => (uint?)player.profile["item_wished_id"] == 3002));
				player.profile["item_wished_id"] = null;
				EngineLoop.Press(wish.gameObject);
				context.dispatcher.Dispatch(new GenderEvent(GenderEvent.CHANGE_GENDER, 1));
				Assert.True(host.RunUntil(() => (int)player.profile["gender"] == 1));
				Assert.Equal(JTokenType.Null, player.profile["item_wished_id"].Type);
			}
		}

		[Fact]
		public void TheRiderIsCompositedFromEachItemsPartOfItsTextureIntoItsPlaceOnTheGrid()
		{
			using (GameHost host = new GameHost())
			{
				CustomizationContext context = EnterFirstCustomization(host);
				CompositingEvent.CompositeRiderTextureEventParams parameters = new CompositingEvent.CompositeRiderTextureEventParams();
				parameters.renderers[ItemSubCategoryType.HAT] = RiderPart(new Color(1f, 0f, 0f, 0f));
				parameters.renderers[ItemSubCategoryType.TORSO] = RiderPart(new Color(0f, 0f, 1f, 1f));

				context.dispatcher.Dispatch(new CompositingEvent(CompositingEvent.COMPOSITE_RIDER, parameters));

				Texture2D rider = context.GetModel<CompositingModel>().GetCompositedTextures(host.server.game.players[0].id, InventoryModel.RIDER_OWNER_ID)[0];
				Assert.Equal(CompositingModel.COMPOSITED_RIDER_TEXTURE_RESOLUTION, rider.width);
				Vector4 hat = Prisaro.RenderTools.TextureGrid.GetItemSubCategoryGridInfos(ItemSubCategoryType.HAT);
				Vector4 torso = Prisaro.RenderTools.TextureGrid.GetItemSubCategoryGridInfos(ItemSubCategoryType.TORSO);
				Assert.Equal(new Color(1f, 0f, 0f, 0.5f), rider.GetPixels((int)(hat.x * rider.width), (int)(hat.y * rider.height), 1, 1)[0]);
				Assert.Equal(new Color(0f, 0f, 1f, 1f), rider.GetPixels((int)(torso.x * rider.width), (int)(torso.y * rider.height), 1, 1)[0]);
				Assert.Equal(new Color(0f, 0f, 0f, 0f), rider.GetPixels(0, 0, 1, 1)[0]);
			}
		}

		private static Renderer RiderPart(Color color)
		{
			Texture2D texture = new Texture2D(12, 12, TextureFormat.ARGB32, false);
			Color[] pixels = new Color[144];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = color;
			}
			texture.SetPixels(0, 0, 12, 12, pixels);
			Renderer renderer = new GameObject("RiderPart").AddComponent<Renderer>();
			renderer.material.SetTexture(ShaderModel.RIDER_SHADER_PARAM, texture);
			return renderer;
		}

		[Fact]
		public void ASaddleIsEquippedOnAHorseThatWearsNoneInPlaceOfItsDefaultAndTheHorseWearsIt()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = Give(host, 2001);
				MainContext context = host.EnterMap();
				InventoryItemPanelMediator panel = Inventory(context, new GameObject("CustomizationScene"));
				HorseCustomizationMediator horse = Mediator<HorseCustomizationMediator>(null);
				horse.gameObject.SetActive(true);
				Customize(context);
				EngineLoop.Press(panel.transform.parent.GetComponentsInChildren<Toggle>()[1].gameObject);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE, InventoryUISubState.HORSE_SADDLE));
				EngineLoop.Frame();
				Assert.Equal(new[] { "No saddle equipped", "Leather saddle" }, Visible(panel));

				Equip(panel, "Leather saddle");

				Assert.Equal(new[] { "No saddle", "Leather saddle equipped" }, Visible(panel));
				Assert.Equal(new uint[] { 3, 4, 2001, 5301 }, Customized(context, horse.GetComponent<CustomizationMediator>(), player.horses[0].id));
			}
		}

		[Fact]
		public void ANewPlayerGoesThroughTheFirstCustomizationItsGenderStepsAndEquipmentAreSavedAndItIsBackOnTheMap()
		{
			using (GameHost host = new GameHost())
			{
				SceneManager.sceneLoaded += SceneLoadedHandler;
				host.Start<OpeningScreenContext>();
				Assert.True(host.RunUntil(() => host.server.game.players.Count == 1));
				GameServer.Player player = host.server.game.players[0];
				player.items[5001] = 1;
				player.items[4002] = 1;
				Assert.True(host.RunUntil(() => host.mainContext != null));
				MainContext map = host.mainContext;
				RewardTests.PutManagers();
				Assert.True(host.RunUntil(() => _customizationContext != null));
				CustomizationContext context = _customizationContext;
				ApplicationModel application = context.GetModel<ApplicationModel>();
				FirstCustomizationModel steps = context.GetModel<FirstCustomizationModel>();
				Assert.Equal(ApplicationState.SELECT_GENDER, application.applicationState);
				Assert.True(host.RunUntil(() => context.GetModel<InventoryModel>().state == Ownion.Model.ModelState.AVAILABLE && context.GetService<Prisaro.Service.NetworkService>().paused));
				Mediator<HorseCustomizationMediator>(null).gameObject.SetActive(true);
				CustomizationMediator rider = Mediator<CustomizationMediator>(null);
				rider.gameObject.SetActive(true);
				InventoryItemPanelMediator panel = Inventory(context, new GameObject("FirstCustomizationScene"));
				ChangeCurrentHorseItemUIMediator mane = Mediator<ChangeCurrentHorseItemUIMediator>(null, typeof(Button));
				mane.subCategory = ItemSubCategoryType.MANE;
				mane.variantRootGO = new GameObject("Variants");
				GameHost.Wire(mane.GetComponent<Button>(), mane.OnItemChanged);
				mane.gameObject.SetActive(true);
				EngineLoop.Frame();
				EngineLoop.Frame();

				context.dispatcher.Dispatch(new GenderEvent(GenderEvent.CHANGE_GENDER, 1));
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.FIRST_CUSTOMIZATION));
				Assert.Equal(InventoryUIModel.SUBSTATES[InventoryUIMainState.RIDER_ITEM_TAB], steps.riderStepsSubStates);
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.NEXT_STEP));
				Assert.Equal(1, steps.currentStepIdx);
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.NEXT_STEP));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_INVENTORY_SUB_STATE, steps.riderStepsSubStates[steps.currentStepIdx]));
				EngineLoop.Frame();
				Assert.Equal(new[] { "No hat equipped", "Beret" }, Visible(panel));
				EngineLoop.Frame();
				Equip(panel, "Beret");
				Assert.Equal(new[] { "No hat", "Beret equipped" }, Visible(panel));
				Assert.Equal(new uint[] { 4002, 4102 }, Customized(context, rider, InventoryModel.RIDER_OWNER_ID));
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.SKIP_RIDER));
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.RIDER_SKIPPED));
				Assert.Equal(steps.riderStepsSubStates.Count, steps.currentStepIdx);
				EngineLoop.Press(mane.gameObject);
				Assert.True(mane.GetComponent<Button>().interactable);
				context.dispatcher.Dispatch(new FirstCustomizationEvent(FirstCustomizationEvent.ENDED));

				Assert.True(host.RunUntil(() => host.mainContext != map));
				Assert.Equal(new uint[] { 4002, 4102 }, player.riderItems.ToArray());
				Assert.Equal(new uint[] { 2, 4, 5301, 5001, 5101 }, player.horses[0].items.ToArray());
				Assert.Equal(1, (int)player.profile["gender"]);
				Assert.Equal(ApplicationState.IN_GAME, application.applicationState);
				SceneManager.sceneLoaded -= SceneLoadedHandler;
				Assert.Single(_loaded.FindAll(name => name == "Paddock_Coast"));
			}
		}
	}
}
