/*
 * Tracks, for each rider or horse owner, the assets of its equipped items and whether each one has
 * finished loading. Equip changes become instantiate and destroy signals that listeners carry out.
 * Mesh, texture and material info tables and customization sets arrive through the Set methods,
 * and state becomes READY once all four hold entries. Customize loads or rebuilds an owner's full
 * set, while CustomizeItem and UnCustomizeItem apply one swap or removal and keep mesh or texture
 * assets that can be shared. Listeners report each finished item through OnItemCustomized; when
 * every item of an owner is done, the owner joins the customized list and riderCustomized or
 * horseCustomized fires.
 */
namespace Prisaro.Model.Customization {
	using System;
	using UnityEngine;
	using System.Collections.Generic;
	using Signal;
	using Ownion.Model;
	using Prisaro.Type.Customization;
	using Prisaro.Type;
	using Prisaro.Type.Enum;
	using Prisaro.Interface;

	public class CustomizationModel: AbstractStateModel, IPlayerDataModel {
		#region Constants
		public static readonly string CUSTOMIZATION_INFO_BUNDLE = "custo_info";
		public static readonly string CUSTOMIZATION_SET_ASSETBUNDLE_MAIN_ASSET_NAME = "JSON/Items/CustomizationSets";
		public static readonly string MESHINFOS_ASSETBUNDLE_MAIN_ASSET_NAME = "JSON/Items/MeshInfos";
		public static readonly string TEXTUREINFOS_ASSETBUNDLE_MAIN_ASSET_NAME = "JSON/Items/TextureInfos";
		public static readonly string MATERIALINFOS_ASSETBUNDLE_MAIN_ASSET_NAME = "JSON/Items/MaterialInfos";
		#endregion

		#region Signal properties
		/// <summary>
		/// Each request carries the owner, the item's loading asset and three flags telling which
		/// of mesh, texture and material to load. Listeners report completion through
		/// OnItemCustomized.
		/// </summary>
		private Signal<InstanciateItemParameters> _instanciateItem = new Signal<InstanciateItemParameters>();
		public Signal<InstanciateItemParameters> instanciateItem { get { return _instanciateItem; } }
		
		private Signal<DestroyItemParameters> _destroyItem = new Signal<DestroyItemParameters>();
		public Signal<DestroyItemParameters> destroyItem { get { return _destroyItem; } }

		private Signal<CustomizationOwner> _riderCustomized = new Signal<CustomizationOwner>();
		public Signal<CustomizationOwner> riderCustomized { get { return _riderCustomized; } }
		
		private Signal<CustomizationOwner> _horseCustomized = new Signal<CustomizationOwner>();
		public Signal<CustomizationOwner> horseCustomized { get { return _horseCustomized; } }
		#endregion

		#region Properties
		/// <summary>
		/// Info tables keyed by uId; items refer to them by int ids converted with
		/// Convert.ToUInt32.
		/// </summary>
		private Dictionary<uint, MeshInfos> _meshInfos = new Dictionary<uint, MeshInfos>();
		private Dictionary<uint, TextureInfos> _textureInfos = new Dictionary<uint, TextureInfos>();
		private Dictionary<uint, MaterialInfos> _materialInfos = new Dictionary<uint, MaterialInfos>();
		private Dictionary<int, CustomizationSet> _customizationSets = new Dictionary<int, CustomizationSet>();
		public Dictionary<int, CustomizationSet> customizationSets
		{
			get { return _customizationSets; }
		}
		/// <summary>
		/// Holds, per owner, its item assets and a done flag per item id. Direct indexing uses the
		/// key's own equality, while the public methods find an owner by scanning for a matching
		/// uniqueId and source.
		/// </summary>
		private Dictionary<CustomizationOwner, OwnerItems> _owners = new Dictionary<CustomizationOwner, OwnerItems>();
		/// <summary>
		/// Owners whose items have all finished. An owner is removed as soon as one of its items
		/// changes and is added back by OwnerItemsChanged.
		/// </summary>
		private List<CustomizationOwner> _customizedOwners = new List<CustomizationOwner>();
		#endregion

		public CustomizationModel() {
		}

		/// <summary>
		/// Disposes the four signals and drops owner tracking but keeps the info tables, so the
		/// loaded data survives.
		/// </summary>
		public override void Reset() {
			base.Reset();
			_instanciateItem.Dispose();
			_destroyItem.Dispose();
			_riderCustomized.Dispose();
			_horseCustomized.Dispose();
			_owners.Clear();
		}
		
		public void Clear() {
			_owners.Clear();
			_meshInfos.Clear();
			_textureInfos.Clear();
			_customizationSets.Clear();
			state = ModelState.NOT_READY;
		}

		public override void Destroy() {
			base.Destroy();
			state = ModelState.DESTROYED;
			_instanciateItem.Dispose();
			_destroyItem.Dispose();
			_riderCustomized.Dispose();
			_horseCustomized.Dispose();
			_owners.Clear();
			_meshInfos.Clear();
			_textureInfos.Clear();
			_customizationSets.Clear();
		}

		/// <summary>
		/// Returns the live asset dictionary of the owner that matches both uniqueId and source, so
		/// changes the caller makes affect tracking. Returns null when no owner matches.
		/// </summary>
		public Dictionary<uint, LoadingItemAsset> GetItemAssets(CustomizationOwner owner) {
			foreach (KeyValuePair<CustomizationOwner, OwnerItems> pair in _owners) {
				if (pair.Key.uniqueId == owner.uniqueId && pair.Key.source == owner.source) {
					return pair.Value.itemAssets;
				}
			}
			return null;
		}

		public bool IsCustomized(CustomizationOwner owner) {
			bool res = false;
			for (int i = 0; i < _customizedOwners.Count; i++) {
				if (_customizedOwners[i].uniqueId == owner.uniqueId && _customizedOwners[i].source == owner.source) {
					res = true;
					break;
				}
			}
			return res;
		}

		/// <summary>
		/// Removes every customized entry with this uniqueId, whatever its source, so IsCustomized
		/// reports false until OnItemCustomized completes that owner again. Matches are gathered
		/// first so the list is not changed while it is searched.
		/// </summary>
		public void ForceOwnerDirty(uint ownerId) {
			List<CustomizationOwner> customizedSameOwner = _customizedOwners.FindAll(o => (o.uniqueId == ownerId));
			for (int i = 0; i < customizedSameOwner.Count; i++) {
				_customizedOwners.Remove(customizedSameOwner[i]);
			}
		}

		/// <summary>
		/// Matches on source only, so an owner whose uniqueId changed still finds its slot;
		/// Customize then rewrites the stored uniqueId.
		/// </summary>
		private CustomizationOwner FindOwner(CustomizationOwner owner) {
			foreach (KeyValuePair<CustomizationOwner, OwnerItems> pair in _owners) {
				if (pair.Key.source == owner.source) {
					return pair.Key;
				}
			}
			return null;
		}

		public void Customize(int genderId, CustomizationOwner owner, bool force, List<Item> equippedItems) {
			CustomizationOwner existingOwner = FindOwner(owner);
			// Unknown source: register the owner and load all its items from scratch.
			if (existingOwner == null) {
				_owners.Add(owner, new OwnerItems());
				UpdateOwnerItemAssets(genderId, owner, equippedItems);
				InstanciateOwnerItemAssets(owner);
			}
			else if (_owners[existingOwner].AreAllItemsCustomized()) {
				// Example: three tracked items and four equipped ones differ in count, so the set
				// is rebuilt without comparing ids.
				bool needUpdate = force || existingOwner.uniqueId != owner.uniqueId || (equippedItems.Count != _owners[existingOwner].itemAssets.Count);
				if (!needUpdate) {
					// Counts match, so each equipped item is checked by position against the
					// tracked ids, and each tracked id against the equipped list. A single miss
					// forces a rebuild.
					int equippedItemsIndex = 0;
					foreach (KeyValuePair<uint, LoadingItemAsset> pair in _owners[existingOwner].itemAssets) {
						if (!_owners[existingOwner].itemAssets.ContainsKey(equippedItems[equippedItemsIndex].uniqueId) || equippedItems.Find(tmpItem => tmpItem.uniqueId == pair.Key) == null) {
							needUpdate = true;
							break;
						}
						equippedItemsIndex++;
					}
				}
				if (needUpdate) {
					// Leaving the customized list makes IsCustomized false until every rebuilt
					// item reports back.
					CustomizationOwner customizedSameOwner = _customizedOwners.Find(c=>(c.uniqueId == existingOwner.uniqueId && c.source == existingOwner.source));
					_customizedOwners.Remove(customizedSameOwner);
					// The id is updated first so the destroy and instantiate requests both carry
					// the new owner id.
					existingOwner.uniqueId = owner.uniqueId;
					// Destroy has to read the old assets before UpdateOwnerItemAssets clears them.
					DestroyOwnerItemAssets(existingOwner);
					UpdateOwnerItemAssets(genderId, existingOwner, equippedItems);
					InstanciateOwnerItemAssets(existingOwner);
				}
			}
		}

		/// <summary>
		/// Every equipped item starts as not done; a duplicate uniqueId in the list makes Add
		/// throw.
		/// </summary>
		private void UpdateOwnerItemAssets(int genderId, CustomizationOwner owner, List<Item> equippedItems) {
			_owners[owner].itemAssets.Clear();
			_owners[owner].itemCustomized.Clear();
			Item item = null;
			for (int i = 0; i < equippedItems.Count; i++) {
				item = equippedItems[i];
				_owners[owner].itemAssets.Add(item.uniqueId, CreateLoadingItemAsset(genderId, item));
				_owners[owner].itemCustomized.Add(item.uniqueId, false);
			}
		}

		/// <summary>
		/// Items with no mesh, texture or material info have nothing to load and are marked done at
		/// once, which can complete the owner during this call. With an empty item list nothing is
		/// reported, so no customized signal fires here.
		/// </summary>
		private void InstanciateOwnerItemAssets(CustomizationOwner owner) {
			foreach (var itemAsset in _owners[owner].itemAssets) {
				if (itemAsset.Value.meshInfos != null || itemAsset.Value.textureInfos != null || itemAsset.Value.materialInfos != null) {
					_instanciateItem.Execute(new InstanciateItemParameters(owner, itemAsset.Value, itemAsset.Value.meshInfos != null, itemAsset.Value.textureInfos != null, itemAsset.Value.materialInfos != null));
				}
				else {
					OnItemCustomized(owner, itemAsset.Key);
				}
			}
		}
		
		/// <summary>
		/// Only sends destroy requests; the caller replaces the tracked assets afterwards.
		/// </summary>
		private void DestroyOwnerItemAssets(CustomizationOwner owner) {
			foreach (var itemAsset in _owners[owner].itemAssets) {
				if (itemAsset.Value.meshInfos != null || itemAsset.Value.textureInfos != null || itemAsset.Value.materialInfos != null) {
					_destroyItem.Execute(new DestroyItemParameters(owner, itemAsset.Value, itemAsset.Value.meshInfos != null,
					                                               itemAsset.Value.textureInfos != null, itemAsset.Value.materialInfos != null));
				}
			}
		}

		public void CustomizeItem(int genderId, CustomizationOwner owner, Item previousItem, Item newItem) {
			bool generic = true;
			OwnerItems ownerItems = null;
			// The owner must already be tracked through Customize. previousItem, when given, must
			// be one of its items, since both are dereferenced below without checks.
			foreach (KeyValuePair<CustomizationOwner, OwnerItems> pair in _owners) {
				if (pair.Key.uniqueId == owner.uniqueId && pair.Key.source == owner.source) {
					ownerItems = pair.Value;
					break;
				}
			}

			//Customized owner modif
			CustomizationOwner customizedSameOwner = _customizedOwners.Find(c => (c.uniqueId == owner.uniqueId && c.source == owner.source));
			// The owner leaves the customized list because the new item is now pending.
			_customizedOwners.Remove(customizedSameOwner);

			//Diff with new Item
			LoadingItemAsset previousLoadingItemAsset = previousItem != null ? ownerItems.itemAssets[previousItem.uniqueId] : null;
			LoadingItemAsset newLoadingItemAsset = CreateLoadingItemAsset(genderId, newItem);
			if (previousItem != null) {
				ownerItems.itemAssets.Remove(previousItem.uniqueId);
				ownerItems.itemCustomized.Remove(previousItem.uniqueId);
			}
			// True when the new item's subcategory is in either color-variant list. Such items
			// never reuse the previous texture and always destroy it when there was one.
			bool colorVariant = ItemSubCategoryTypeHelper.HORSE_COLOR_VARIANT_SUBCATEGORIES.Contains(newItem.subCategory) || ItemSubCategoryTypeHelper.RIDER_COLOR_VARIANT_SUBCATEGORIES.Contains(newItem.subCategory) == generic;
			// Reuse needs both infos present and CompareTo returning 0. The new asset then takes
			// over the previous asset dictionary, keeping the objects already loaded.
			bool meshSameInfos = (previousLoadingItemAsset != null && newLoadingItemAsset.meshInfos != null && newLoadingItemAsset.meshInfos.CompareTo(previousLoadingItemAsset.meshInfos) == 0);
			bool textureSameInfos = (previousLoadingItemAsset != null && newLoadingItemAsset.textureInfos != null && newLoadingItemAsset.textureInfos.CompareTo(previousLoadingItemAsset.textureInfos) == 0
				                         && !colorVariant);
			if (meshSameInfos) { //Recup l'ancien GameObject du mesh si le CHUNK est exactement le même
				newLoadingItemAsset.meshAssets = previousLoadingItemAsset.meshAssets;
			}
			if (textureSameInfos) { //Recup l'ancienne texture si le CHUNK est exactement le même
				newLoadingItemAsset.textureAssets = previousLoadingItemAsset.textureAssets;
			}

			//Detroy diff from previous
			if (previousLoadingItemAsset != null) {
				// Mesh and texture are destroyed unless reused, and the material whenever the
				// previous item had one. Example: the same mesh with a different texture drops
				// only the old texture and any old material.
				bool tmpMeshDestroy = previousLoadingItemAsset.meshInfos != null && (!meshSameInfos || newLoadingItemAsset.meshInfos == null);
				bool tmpTextureDestroy = previousLoadingItemAsset.textureInfos != null && (!textureSameInfos || newLoadingItemAsset.textureInfos == null || colorVariant == generic);
				bool tmpMaterialDestroy = previousLoadingItemAsset.materialInfos != null;
				if (tmpMeshDestroy || tmpTextureDestroy || tmpMaterialDestroy) {
					_destroyItem.Execute(new DestroyItemParameters(owner, previousLoadingItemAsset, tmpMeshDestroy, tmpTextureDestroy, tmpMaterialDestroy));
				}
			}

			//Instanciate Diff
			ownerItems.itemAssets.Add(newItem.uniqueId, newLoadingItemAsset);
			ownerItems.itemCustomized.Add(newItem.uniqueId, false);
			// Only the parts not reused are loaded, plus any material; if none remain, the item is
			// done at once. Example: the same mesh and texture with no material goes straight to
			// OnItemCustomized.
			bool tmpMeshInstanciate = !meshSameInfos && newLoadingItemAsset.meshInfos != null;
			bool tmpTextureInstanciate = !textureSameInfos && newLoadingItemAsset.textureInfos != null;
			if ((tmpMeshInstanciate || tmpTextureInstanciate || newLoadingItemAsset.materialInfos != null)) {
				_instanciateItem.Execute(new InstanciateItemParameters(owner, newLoadingItemAsset, tmpMeshInstanciate, tmpTextureInstanciate, newLoadingItemAsset.materialInfos != null));
			}
			else {
				OnItemCustomized(owner, newLoadingItemAsset.itemId);
			}
		}

		public void UnCustomizeItem(int genderId, CustomizationOwner owner, Item previousItem) {
			OwnerItems ownerItems = null;
			foreach (KeyValuePair<CustomizationOwner, OwnerItems> pair in _owners) {
				if (pair.Key.uniqueId == owner.uniqueId && pair.Key.source == owner.source) {
					ownerItems = pair.Value;
					break;
				}
			}
			
			//Customized owner modif
			CustomizationOwner customizedSameOwner = _customizedOwners.Find(c => (c.uniqueId == owner.uniqueId && c.source == owner.source));
			_customizedOwners.Remove(customizedSameOwner);
			
			//Diff with new Item
			LoadingItemAsset previousLoadingItemAsset = previousItem != null ? ownerItems.itemAssets[previousItem.uniqueId] : null;
			
			//Destroy previous
			if (previousItem != null) {
				ownerItems.itemAssets.Remove(previousItem.uniqueId);
				ownerItems.itemCustomized.Remove(previousItem.uniqueId);
			}

			//Detroy diff from previous		
			if (previousLoadingItemAsset != null) {
				// The texture and material of the removed item are destroyed whenever present. Its
				// mesh is kept when a remaining item holds a mesh dictionary of the same size
				// whose keys all appear in the removed one. Example: removed chunks {a, b} with
				// another item holding {a, b} keep the mesh, but {a} does not.
				bool tmpMeshDestroy = false;
				bool tmpTextureDestroy = previousLoadingItemAsset.textureInfos != null;
				bool tmpMaterialDestroy = previousLoadingItemAsset.materialInfos != null;
				if (previousLoadingItemAsset.meshInfos != null) {
					tmpMeshDestroy = true;
					foreach (KeyValuePair<uint, LoadingItemAsset> item in ownerItems.itemAssets) {
						if (item.Value.meshAssets != null && item.Value.meshAssets.Count == previousLoadingItemAsset.meshAssets.Count) {
							bool meshEquals = true;
							foreach (var itemMesh in item.Value.meshAssets) {
								if (!previousLoadingItemAsset.meshAssets.ContainsKey(itemMesh.Key)) {
									meshEquals = false;
									break;
								}
							}
							if (meshEquals) {
								tmpMeshDestroy = false;
								break;
							}
						}
					}
				}
				if (tmpMeshDestroy || tmpTextureDestroy || tmpMaterialDestroy) {
					_destroyItem.Execute(new DestroyItemParameters(owner, previousLoadingItemAsset, tmpMeshDestroy, tmpTextureDestroy, tmpMaterialDestroy));
				}
			}

			// Removing a pending item can leave every remaining item done, so completion is
			// checked right away.
			OwnerItemsChanged(owner, ownerItems);
		}

		/// <summary>
		/// Called by listeners when a load finishes, and internally for items with nothing to load.
		/// Unknown owners are ignored, and an item id not yet tracked is added as done by the
		/// indexer.
		/// </summary>
		public void OnItemCustomized(CustomizationOwner owner, uint itemId) {
			OwnerItems ownerItems;
			foreach (KeyValuePair<CustomizationOwner, OwnerItems> pair in _owners) {
				if (pair.Key.uniqueId == owner.uniqueId && pair.Key.source == owner.source) {
					ownerItems = pair.Value;
					ownerItems.itemCustomized[itemId] = true;
					OwnerItemsChanged(owner, ownerItems);
					break;
				}
			}
		}

		/// <summary>
		/// Fires the rider or horse signal each time the owner is complete, even if it already was;
		/// only the list entry is de-duplicated. Any uniqueId other than the rider id counts as a
		/// horse.
		/// </summary>
		private void OwnerItemsChanged(CustomizationOwner owner, OwnerItems ownerItems) {
			if (ownerItems.AreAllItemsCustomized()) {
				if (!IsCustomized(owner)) {
					_customizedOwners.Add(owner);
				}
				if (owner.uniqueId == InventoryModel.RIDER_OWNER_ID) {
					_riderCustomized.Execute(owner);
				}
				else {
					_horseCustomized.Execute(owner);
				}
			}
		}

		/// <summary>
		/// Replaces the mesh table, and a duplicate uId throws. The four Set calls may come in any
		/// order; the one that leaves all tables non-empty switches state to READY. An empty list
		/// never moves state back.
		/// </summary>
		public void SetMeshInfos(List<MeshInfos> meshInfos) {
			_meshInfos.Clear();
			for (int i = 0; i < meshInfos.Count; i++) {
				_meshInfos.Add(meshInfos[i].uId, meshInfos[i]);
			}
			if (IsModelReady()) {
				state = ModelState.READY;
			}
		}
		
		public void SetTextureInfos(List<TextureInfos> textureInfos) {
			_textureInfos.Clear();
			for (int i = 0; i < textureInfos.Count; i++) {
				_textureInfos.Add(textureInfos[i].uId, textureInfos[i]);
			}
			if (IsModelReady()) {
				state = ModelState.READY;
			}
		}
		
		public void SetMaterialInfos(List<MaterialInfos> materialInfos) {
			_materialInfos.Clear();
			for (int i = 0; i < materialInfos.Count; i++) {
				_materialInfos.Add(materialInfos[i].uId, materialInfos[i]);
			}
			if (IsModelReady()) {
				state = ModelState.READY;
			}
		}
		
		public void SetCustomizationSets(List<CustomizationSet> customizationSets) {
			_customizationSets.Clear();
			for (int i = 0; i < customizationSets.Count; i++) {
				_customizationSets.Add(customizationSets[i].uniqueId, customizationSets[i]);
			}
			if (IsModelReady()) {
				state = ModelState.READY;
			}
		}

		private bool IsModelReady() {
			return _meshInfos != null && _meshInfos.Count > 0 && _textureInfos != null && _textureInfos.Count > 0 && _materialInfos != null && _materialInfos.Count > 0 && _customizationSets != null && _customizationSets.Count > 0;
		}

		/// <summary>
		/// Per-gender id arrays are indexed by genderId, with -1 meaning no entry. For WOMEN, a -1
		/// falls back to the MEN entry: textureInfosIds[MEN] = 12 and [WOMEN] = -1 give texture 12.
		/// Mesh ids have no other -1 guard, and Convert.ToUInt32 throws OverflowException on a
		/// negative id.
		/// </summary>
		public LoadingItemAsset CreateLoadingItemAsset(int genderId, Item item) {
			LoadingItemAsset loadingItemAssets = new LoadingItemAsset(item.uniqueId, item.subCategory);
			if (item.meshInfosIds != null) {
				if (genderId == (int)EquipsRiderType.WOMEN && item.meshInfosIds[(int)EquipsRiderType.WOMEN] == -1) {
					CreateLoadingItemMeshInfosAsset(ref loadingItemAssets, item.meshInfosIds[(int)EquipsRiderType.MEN]);
				}
				else {
					CreateLoadingItemMeshInfosAsset(ref loadingItemAssets, item.meshInfosIds[genderId]);
				}
			}
			if (item.textureInfosIds != null && (item.textureInfosIds[genderId] != -1 || (genderId == (int)EquipsRiderType.WOMEN && item.textureInfosIds[(int)EquipsRiderType.MEN] != -1))) {
				if (genderId == (int)EquipsRiderType.WOMEN && item.textureInfosIds[(int)EquipsRiderType.WOMEN] == -1) {
					CreateLoadingItemTextureInfosAsset(ref loadingItemAssets, item.textureInfosIds[(int)EquipsRiderType.MEN]);
				}
				else {
					CreateLoadingItemTextureInfosAsset(ref loadingItemAssets, item.textureInfosIds[genderId]);
				}
			}
			if (item.materialInfosIds != null && (item.materialInfosIds[genderId] != -1 || (genderId == (int)EquipsRiderType.WOMEN && item.materialInfosIds[(int)EquipsRiderType.MEN] != -1))) {
				if (genderId == (int)EquipsRiderType.WOMEN && item.materialInfosIds[(int)EquipsRiderType.WOMEN] == -1) {
					CreateLoadingItemMaterialInfosAsset(ref loadingItemAssets, item.materialInfosIds[(int)EquipsRiderType.MEN]);
				}
				else {
					CreateLoadingItemMaterialInfosAsset(ref loadingItemAssets, item.materialInfosIds[genderId]);
				}
			}
			return loadingItemAssets;
		}

		/// <summary>
		/// Adds one null slot per chunk name, to be filled when that chunk loads. An unknown id
		/// throws KeyNotFoundException, and a repeated chunk name throws from Add.
		/// </summary>
		private void CreateLoadingItemMeshInfosAsset(ref LoadingItemAsset loadingItemAssets, int meshInfosId) {
			loadingItemAssets.meshAssets = new Dictionary<string, GameObject>();
			loadingItemAssets.meshInfos = _meshInfos[Convert.ToUInt32(meshInfosId)];
			for (int i = 0; i < loadingItemAssets.meshInfos.meshChunks.Count; i++) {
				loadingItemAssets.meshAssets.Add(loadingItemAssets.meshInfos.meshChunks[i].meshFullName, null);
			}
		}

		private void CreateLoadingItemTextureInfosAsset(ref LoadingItemAsset loadingItemAssets, int textureInfosId) {
			loadingItemAssets.textureAssets = new Dictionary<string, Texture2D>();
			loadingItemAssets.textureInfos = _textureInfos[Convert.ToUInt32(textureInfosId)];
			for (int i = 0; i < loadingItemAssets.textureInfos.textureChunks.Count; i++) {
				loadingItemAssets.textureAssets.Add(loadingItemAssets.textureInfos.textureChunks[i].textureFullName, null);
			}
		}

		private void CreateLoadingItemMaterialInfosAsset(ref LoadingItemAsset loadingItemAssets, int materialInfosId) {
			loadingItemAssets.materialInfos = _materialInfos[Convert.ToUInt32(materialInfosId)];
		}

		/// <summary>
		/// An unknown set id throws KeyNotFoundException.
		/// </summary>
		public List<uint> GetCustomizationSetItemIds(int customizationSetId) {
			return _customizationSets[customizationSetId].itemIds;
		}

		public void ResetGameData() {
			Reset();
			Clear();
			state = ModelState.NOT_READY;
		}

		private class OwnerItems {
			public Dictionary<uint, LoadingItemAsset> itemAssets = new Dictionary<uint, LoadingItemAsset>();
			public Dictionary<uint, bool> itemCustomized = new Dictionary<uint, bool>();

			/// <summary>
			/// Also true for an owner with no items, since nothing is pending.
			/// </summary>
			public bool AreAllItemsCustomized() {
				foreach (KeyValuePair<uint, bool> pair in itemCustomized) {
					if (!pair.Value) return false;
				}
				return true;
			}
		}
	}
}
