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
				Sell(host);
				MainContext context = host.EnterMap();
				StoreButtonSalesIconMediator salesIcon = Mediator<StoreButtonSalesIconMediator>(typeof(Button));
				Set(salesIcon, "_salesIcon", new GameObject("SalesIcon"));
				salesIcon.gameObject.SetActive(true);
				StoreItemPanelMediator panel = StorePanel<StoreItemPanelMediator, StoreItemUI>(context);
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.RIDER_HAT));

				Assert.True(((GameObject)Get(salesIcon, "_salesIcon")).activeSelf);
				Assert.Equal(new[] { "ITEM_3002", "ITEM_1001", "ITEM_3001" }, VisibleNames(panel));
				Assert.Equal(new[] { "90", "150", "5" }, Array.ConvertAll(Visible(panel), ui => ((StoreItemUI)ui).priceUI.priceText.text));
				Assert.True(((StoreItemUI)Visible(panel)[0]).discountText.gameObject.activeSelf);
				Assert.Equal("-10%", ((StoreItemUI)Visible(panel)[0]).discountText.text);

				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_MAIN_STATE, InventoryUIMainState.HORSE_ITEM_TAB));
				context.dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.HORSE_SADDLE));

				Assert.Equal(new[] { "ITEM_2001" }, VisibleNames(panel));
				Assert.Equal("300", ((StoreItemUI)Visible(panel)[0]).priceUI.priceText.text);
			}
		}

		private static void Sell(GameHost host)
		{
			GameServer.GameData data = host.server.game.data;
			data.salesEndDate = GameServer.Game.now + 3600;
			data.shopItems[1001] = new GameServer.ShopItem(1001, 150, 0, 0, null, false);
			data.shopItems[3001] = new GameServer.ShopItem(3001, 0, 5, 0, null, false);
			data.shopItems[3002] = new GameServer.ShopItem(3002, 100, 0, 10, null, false);
			data.shopItems[3003] = new GameServer.ShopItem(3003, 0, 0, 0, "pack.gems", false);
		}

		private static ItemUIBase[] Visible(AbstractItemPanelMediator panel)
		{
			return ((System.Collections.Generic.List<ItemUIBase>)Get(panel, "_itemUIs")).FindAll(ui => ui.gameObject.activeSelf).ToArray();
		}

		private static string[] VisibleNames(AbstractItemPanelMediator panel)
		{
			return Array.ConvertAll(Visible(panel), ui => ui.itemName);
		}

		private static TPanel StorePanel<TPanel, TItemUI>(MainContext context) where TPanel : AbstractItemPanelMediator where TItemUI : ItemUIBase
		{
			GameObject prefab = Part(typeof(TItemUI)).gameObject;
			prefab.SetActive(false);
			GameObject page = new GameObject("Page");
			page.AddComponent<Toggle>();
			page.SetActive(false);
			TPanel panel = Mediator<TPanel>();
			Set(panel, "_itemMaxCount", 6);
			Set(panel, "_itemPrefabGO", prefab);
			Set(panel, "_pagePrefabGO", page);
			Set(panel, "_itemRootGO", new GameObject("Items"));
			GameObject pages = new GameObject("Pages");
			pages.AddComponent<ToggleGroup>();
			Set(panel, "_pageRootGO", pages);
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
		private static Component Part(System.Type type)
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

		private static object Get(object target, string name)
		{
			return Field(target, name).GetValue(target);
		}

		private static void Set(object target, string name, object value)
		{
			Field(target, name).SetValue(target, value);
		}

		private static FieldInfo Field(object target, string name)
		{
			for (System.Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, FIELDS);
				if (field != null)
				{
					return field;
				}
			}
			throw new ArgumentException(name);
		}
	}
}
