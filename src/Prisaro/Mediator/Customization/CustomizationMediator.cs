using System.Collections.Generic;
using Avocadow.Type;
using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Service;
using Prisaro.Type.Customization;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Mediator.Customization
{
	public class CustomizationMediator : AbstractMediator
	{
		public ApplicationState applicationState;
		public bool enableCompositing;
		public uint ownerId;

		private CustomizationModel _customizationModel;
		private CompositingModel _compositingModel;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;
		private ItemCustomizationHandler _itemCustomizationHandler;

		public override void Initialize()
		{
			_customizationModel = WaitModel<CustomizationModel>();
			_compositingModel = GetModel<CompositingModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
			_itemCustomizationHandler = new ItemCustomizationHandler(this, GetService<LoadAssetService>(), GetModel<ApplicationModel>(), _compositingModel, _inventoryModel, GetModel<PreviewModel>(), GetModel<ShaderModel>(), _userModel);
		}

		public override void ModelsReady()
		{
			_customizationModel.instanciateItem.Bind(OnInstanciateItem);
			_customizationModel.destroyItem.Bind(OnDestroyItem);
			_inventoryModel.itemEquipped.Bind(OnItemEquipped);
			SetOwnerId(ownerId, false);
		}

		public override void Destroy()
		{
			if (_customizationModel != null)
			{
				_customizationModel.instanciateItem.Unbind(OnInstanciateItem);
				_customizationModel.destroyItem.Unbind(OnDestroyItem);
				_inventoryModel.itemEquipped.Unbind(OnItemEquipped);
			}
		}

		public void SetOwnerId(uint id, bool force)
		{
			ownerId = id;
			Dispatcher.Dispatch(new CustomizationEvent(CustomizationEvent.START_CUSTOMIZATION, new CustomizationOwner(this, id), 0, force));
		}

		// What the inventory equips on this owner is put on it, and what it no longer wears is taken off.
		private void OnItemEquipped(Tuple<uint, uint> equipped)
		{
			CustomizationOwner owner = new CustomizationOwner(this, ownerId);
			Dictionary<uint, LoadingItemAsset> itemAssets = _customizationModel.GetItemAssets(owner);
			if (equipped.v0 != ownerId || itemAssets == null)
			{
				return;
			}
			List<uint> equippedItemIds = _inventoryModel.GetEquippedItemIds(ownerId);
			ItemSubCategoryType subCategory = _inventoryModel.GetItemById(equipped.v1).subCategory;
			foreach (uint itemId in new List<uint>(itemAssets.Keys))
			{
				if (!equippedItemIds.Contains(itemId) && itemAssets[itemId].subCategory != subCategory)
				{
					Dispatcher.Dispatch(new CustomizationEvent(CustomizationEvent.UNCUSTOMIZE_ITEM, owner, itemId));
				}
			}
			Dispatcher.Dispatch(new CustomizationEvent(CustomizationEvent.CUSTOMIZE_ITEM, owner, equipped.v1));
		}

		private void OnInstanciateItem(InstanciateItemParameters parameters)
		{
			if (parameters.owner.source == this)
			{
				_itemCustomizationHandler.owner = parameters.owner;
				_itemCustomizationHandler.Instanciate(parameters);
			}
		}

		private void OnDestroyItem(DestroyItemParameters parameters)
		{
			if (parameters.owner.source == this)
			{
				_itemCustomizationHandler.owner = parameters.owner;
				_itemCustomizationHandler.Destroy(parameters);
			}
		}

		private bool IsComposited()
		{
			return enableCompositing && _compositingModel != null && _compositingModel.GetCompositedTextures(_userModel.playerId, ownerId) != null;
		}

		public class ItemCustomizationHandler
		{
			public CustomizationMediator parent;
			public CustomizationOwner owner;
			public Dictionary<ItemSubCategoryType, List<Renderer>> renderers = new Dictionary<ItemSubCategoryType, List<Renderer>>();
			public Dictionary<string, Transform> bones = new Dictionary<string, Transform>();
			public List<Transform> skeleton = new List<Transform>();
			public Dictionary<uint, LoadingItemAsset> loadingItemAssets = new Dictionary<uint, LoadingItemAsset>();

			private Prisaro.Mediator.Customization.ItemCustomizationHandler.MeshInfosHandler _meshInfosHandler;
			private Prisaro.Mediator.Customization.ItemCustomizationHandler.TextureInfosHandler _textureInfosHandler;

			public ItemCustomizationHandler(CustomizationMediator parent, LoadAssetService loadAssetService, ApplicationModel applicationModel, CompositingModel compositingModel, InventoryModel inventoryModel, PreviewModel previewModel, ShaderModel shaderModel, UserModel userModel)
			{
				this.parent = parent;
				foreach (Transform bone in parent.GetComponentsInChildren<Transform>())
				{
					bones[bone.name] = bone;
					skeleton.Add(bone);
				}
				_meshInfosHandler = new Prisaro.Mediator.Customization.ItemCustomizationHandler.MeshInfosHandler(this, loadAssetService, applicationModel, inventoryModel);
				_textureInfosHandler = new Prisaro.Mediator.Customization.ItemCustomizationHandler.TextureInfosHandler(this, loadAssetService, applicationModel, compositingModel, inventoryModel, previewModel, shaderModel, userModel);
			}

			public void Instanciate(InstanciateItemParameters parameters)
			{
				LoadingItemAsset loadingItemAsset = parameters.loadingItemAsset;
				loadingItemAssets[loadingItemAsset.itemId] = loadingItemAsset;
				if (parameters.instanciateMeshInfos)
				{
					_meshInfosHandler.LoadMeshInfos(loadingItemAsset);
				}
				if (parameters.instanciateTextureInfos)
				{
					_textureInfosHandler.LoadTextureInfos(loadingItemAsset);
				}
				if (loadingItemAssets.ContainsKey(loadingItemAsset.itemId) && IsAllItemAssetsLoaded(loadingItemAsset))
				{
					OnAllItemAssetsLoaded(loadingItemAsset);
				}
			}

			public void Destroy(DestroyItemParameters parameters)
			{
				if (parameters.destroyMeshInfos)
				{
					_meshInfosHandler.DestroyMeshInfos(parameters.loadingItemAsset);
					_meshInfosHandler.UnloadMeshInfos(parameters.loadingItemAsset);
				}
				if (parameters.destroyTextureInfos && renderers.ContainsKey(parameters.loadingItemAsset.subCategory))
				{
					if (parent.IsComposited())
					{
						_textureInfosHandler.DestroyCompositedTextureInfos(parameters.loadingItemAsset);
					}
					else
					{
						_textureInfosHandler.DestroyTextureInfos(parameters.loadingItemAsset);
					}
					_textureInfosHandler.UnloadTextureInfos(parameters.loadingItemAsset);
				}
			}

			public bool IsAllItemAssetsLoaded(LoadingItemAsset loadingItemAsset)
			{
				return !HasMissingAsset(loadingItemAsset.meshAssets) && !HasMissingAsset(loadingItemAsset.textureAssets);
			}

			private bool HasMissingAsset<T>(Dictionary<string, T> assets) where T : class
			{
				if (assets != null)
				{
					foreach (T asset in assets.Values)
					{
						if (asset == null)
						{
							return true;
						}
					}
				}
				return false;
			}

			public void OnAllItemAssetsLoaded(LoadingItemAsset loadingItemAsset)
			{
				loadingItemAssets.Remove(loadingItemAsset.itemId);
				if (loadingItemAsset.meshInfos != null)
				{
					_meshInfosHandler.InstanciateMeshInfos(loadingItemAsset, false);
				}
				if (loadingItemAsset.textureInfos != null)
				{
					if (!renderers.ContainsKey(loadingItemAsset.subCategory))
					{
						renderers[loadingItemAsset.subCategory] = new List<Renderer>(parent.GetComponentsInChildren<Renderer>());
					}
					if (parent.IsComposited())
					{
						_textureInfosHandler.InstanciateCompositedTextureInfos(loadingItemAsset);
					}
					else
					{
						_textureInfosHandler.InstanciateTextureInfos(loadingItemAsset);
					}
				}
				parent.Dispatcher.Dispatch(new CustomizationEvent(CustomizationEvent.ITEM_CUSTOMIZED, owner, loadingItemAsset.itemId));
			}
		}
	}
}
