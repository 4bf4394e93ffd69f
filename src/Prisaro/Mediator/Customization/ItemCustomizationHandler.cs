/*
 * Loads, places and tears down the mesh and texture assets of items being customized, on behalf of
 * a parent handler that owns the renderer lists, bones, skeleton and the per-item LoadingItemAsset
 * records. Each nested handler requests every chunk of an item through LoadAssetService with its
 * own Signal callback, and keeps, per asset name, the item ids waiting for it. When a load arrives
 * it is stored in that item's record, and the parent is asked whether the item is complete; if so,
 * parent.OnAllItemAssetsLoaded runs. Mesh instantiation fills parent.renderers for the item's
 * subcategory, and texture instantiation reads that same list, so the meshes have to be placed
 * before textures are applied. Unload releases assets by name, while Destroy removes instances or
 * empties shader slots.
 */
using Avocadow.Collections;
using Prisaro.Helper;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Customization;
using Prisaro.Type.Enum;
using Signal;
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.Mediator.Customization
{
    /// <summary>
    /// Holds only the two nested handler classes and has no state of its own.
    /// </summary>
    public class ItemCustomizationHandler
    {
        /// <summary>
        /// Mesh side: per-chunk GameObject loading, placement under a bone or root transform,
        /// renderer collection, and removal by name.
        /// </summary>
        public class MeshInfosHandler
        {
            public CustomizationMediator.ItemCustomizationHandler parent;

            private LoadAssetService _loadAssetService;
            private ApplicationModel _applicationModel;
            private InventoryModel _inventoryModel;

            /// <summary>
            /// Maps a mesh asset name to the ids of the items waiting for it, in request order.
            /// OnMeshAssetLoaded serves the first id, so each callback feeds one item. Example:
            /// items 5 then 9 request the same mesh, giving [5, 9]; the first callback fills item
            /// 5's record and leaves [9]; the second fills item 9 and removes the key.
            /// </summary>
            private Dictionary<string, List<uint>> _loadingMeshAssets = new Dictionary<string, List<uint>>();

            public MeshInfosHandler(CustomizationMediator.ItemCustomizationHandler parent, LoadAssetService loadAssetService, ApplicationModel applicationModel, InventoryModel inventoryModel)
            {
                this.parent = parent;
                _loadAssetService = loadAssetService;
                _applicationModel = applicationModel;
                _inventoryModel = inventoryModel;
            }

            /// <summary>
            /// Records the item id under each chunk's mesh name before issuing one load per chunk.
            /// A name repeated across chunks adds the id twice and issues two loads.
            /// </summary>
            public void LoadMeshInfos(LoadingItemAsset loadingItemAsset)
            {
                MeshChunk meshChunk = null;
                for (int i = 0; i < loadingItemAsset.meshInfos.meshChunks.Count; i++)
                {
                    meshChunk = loadingItemAsset.meshInfos.meshChunks[i];

                    if (!_loadingMeshAssets.ContainsKey(meshChunk.meshFullName))
                    {
                        _loadingMeshAssets.Add(meshChunk.meshFullName, new List<uint>());
                    }
                    _loadingMeshAssets[meshChunk.meshFullName].Add(loadingItemAsset.itemId);

                    // A new signal for each request, so every load reports back on its own to
                    // OnMeshAssetLoaded with its asset name.
                    Signal<string> callback = new Signal<string>();
                    callback.Bind(OnMeshAssetLoaded);
                    _loadAssetService.LoadGameObjectAssetCallback(meshChunk.assetBundleName, meshChunk.meshFullName, callback);
                }
            }

            /// <summary>
            /// Releases each chunk's mesh by name; scene instances are left alone, since
            /// DestroyMeshInfos is what removes them.
            /// </summary>
            public void UnloadMeshInfos(LoadingItemAsset loadingItemAsset)
            {
                for (int i = 0; i < loadingItemAsset.meshInfos.meshChunks.Count; i++)
                {
                    _loadAssetService.DoneWith(loadingItemAsset.meshInfos.meshChunks[i].meshFullName);
                }
            }

            /// <summary>
            /// Places each chunk's mesh under its parent transform and collects the resulting
            /// renderers in parent.renderers for the item's subcategory, replacing the previous
            /// contents. When force is false, an existing child with the same name is reused
            /// instead of a new copy being instantiated.
            /// </summary>
            public void InstanciateMeshInfos(LoadingItemAsset loadingItemAsset, bool force)
            {
                Renderer renderer = null;
                MeshChunk meshChunk = null;
                GameObject newMeshGameObject = null;
                Transform parentBone = null;
                string meshGameObjectName = string.Empty;

                Item item = _inventoryModel.GetItemById(loadingItemAsset.itemId);

                // The subcategory's list is created if it is absent or null, and cleared
                // otherwise. After the call it therefore holds only this item's renderers, in
                // chunk order.
                if (!parent.renderers.ContainsKey(loadingItemAsset.subCategory))
                {
                    parent.renderers.Add(loadingItemAsset.subCategory, new List<Renderer>());
                }
                else if (parent.renderers[loadingItemAsset.subCategory] == null)
                {
                    parent.renderers[loadingItemAsset.subCategory] = new List<Renderer>();
                }
                else
                {
                    parent.renderers[loadingItemAsset.subCategory].Clear();
                }

                for (int i = 0; i < loadingItemAsset.meshInfos.meshChunks.Count; i++)
                {
                    newMeshGameObject = null;
                    meshChunk = loadingItemAsset.meshInfos.meshChunks[i];
                    // Instances are named after the mesh file name without its extension, e.g.
                    // "Meshes/boot_L.prefab" gives "boot_L". The reuse search below and
                    // DestroyMeshInfos both find children by this name.
                    meshGameObjectName = System.IO.Path.GetFileNameWithoutExtension(meshChunk.meshFullName);

                    // A named root is looked up in parent.bones first, then among the direct
                    // children of parent.parent's transform. An empty root name uses that
                    // transform itself.
                    if (!string.IsNullOrEmpty(meshChunk.rootName))
                    {
                        if (parent.bones.ContainsKey(meshChunk.rootName))
                        {
                            parentBone = parent.bones[meshChunk.rootName];
                        }
                        else
                        {
                            foreach (Transform childTransform in parent.parent.transform)
                            {
                                if (childTransform.name.CompareTo(meshChunk.rootName) == 0)
                                {
                                    parentBone = childTransform;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        parentBone = parent.parent.transform;
                    }
                    // Returning here stops at this chunk, so later chunks are not placed and the
                    // renderer list holds only the chunks done so far.
                    if (parentBone == null) return;

                    // Without force, a direct child named after the mesh is reused, so calling
                    // again does not stack duplicate instances.
                    if (!force)
                    {
                        foreach (Transform childTransform in parentBone)
                        {
                            if (childTransform.name.CompareTo(meshGameObjectName) == 0)
                            {
                                newMeshGameObject = childTransform.gameObject;
                                break;
                            }
                        }
                    }

                    // Si l'objet n'a pas été trouvé ou que l'on doit l'instancier quoi qu'il en soit
                    if (newMeshGameObject == null)
                    {
                        // The loaded asset is only a template; the clone is what gets renamed,
                        // reparented and skinned.
                        newMeshGameObject = loadingItemAsset.meshAssets[meshChunk.meshFullName];

                        GameObject instance = MonoBehaviour.Instantiate(newMeshGameObject);
                        instance.name = meshGameObjectName;
                        instance.transform.parent = parentBone;

                        // Items other than consumables and treasures are snapped to the parent's
                        // origin with identity rotation and unit scale. Consumables and treasures
                        // keep the local transform that results from reparenting, and are turned
                        // an extra 90 degrees about Y only in the two customization states.
                        if (item.mainCategory != ItemMainCategoryType.CONSUMABLE && item.mainCategory != ItemMainCategoryType.TREASURE)
                        {
                            instance.transform.localPosition = Vector3.zero;
                            instance.transform.localRotation = Quaternion.identity;
                            instance.transform.localScale = Vector3.one;
                        }
                        else if (_applicationModel.applicationState == ApplicationState.FIRST_CUSTOMIZATION ||
                            _applicationModel.applicationState == ApplicationState.CUSTOMIZATION)
                        {
                            instance.transform.localRotation *= Quaternion.Euler(0, 90, 0);
                        }

                        // The renderer is taken from the instance's root object.
                        renderer = instance.GetComponent<Renderer>();

                        // For a skinned chunk, rootBone comes from parent.bones by rootBoneName,
                        // and bones are built by mapping each boneIndexes entry into
                        // parent.skeleton, e.g. [3, 7] gives [skeleton[3], skeleton[7]]. This
                        // order has to match the mesh's bind poses. Skin quality is limited to two
                        // bones per vertex.
                        if (meshChunk.isSkinned)
                        {
                            ((SkinnedMeshRenderer)renderer).rootBone = parent.bones[meshChunk.rootBoneName];
                            ((SkinnedMeshRenderer)renderer).quality = SkinQuality.Bone2;

                            List<Transform> bones = new List<Transform>();
                            for (int j = 0; j < meshChunk.boneIndexes.Count; j++)
                            {
                                bones.Add(parent.skeleton[meshChunk.boneIndexes[j]]);
                            }
                            ((SkinnedMeshRenderer)renderer).bones = bones.ToArray();
                        }
                    }
                    else
                    {
                        // A reused child adds its existing renderer as is, with no re-skinning and
                        // no transform reset.
                        renderer = newMeshGameObject.GetComponent<Renderer>();
                    }
                    parent.renderers[loadingItemAsset.subCategory].Add(renderer);
                }
            }

            /// <summary>
            /// For each chunk, destroys the first child of the chunk's parent transform whose name
            /// matches the mesh file name. A chunk whose named root is found neither in bones nor
            /// among the root's children is skipped.
            /// </summary>
            public void DestroyMeshInfos(LoadingItemAsset loadingItemAsset)
            {
                Transform parentBone = null;
                GameObject childGameObject = null;
                MeshInfos meshInfos = loadingItemAsset.meshInfos;
                MeshChunk meshChunk = null;
                string childGameObjectName = string.Empty;

                for (int i = 0; i < meshInfos.meshChunks.Count; i++)
                {
                    meshChunk = meshInfos.meshChunks[i];
                    childGameObjectName = System.IO.Path.GetFileNameWithoutExtension(meshChunk.meshFullName);
                    if (string.IsNullOrEmpty(meshChunk.rootName))
                    {
                        parentBone = parent.parent.transform;
                    }
                    else if (parent.bones.ContainsKey(meshChunk.rootName))
                    {
                        parentBone = parent.bones[meshChunk.rootName];
                    }
                    else
                    {
                        parentBone = null;
                        foreach (Transform rootTransform in parent.parent.transform)
                        {
                            if (rootTransform.name.CompareTo(meshChunk.rootName) == 0)
                            {
                                parentBone = rootTransform;
                                break;
                            }
                        }
                        if (parentBone == null) continue;
                    }

                    foreach (Transform childTransform in parentBone)
                    {
                        if (childTransform.gameObject.name.CompareTo(childGameObjectName) == 0)
                        {
                            childGameObject = childTransform.gameObject;
                            break;
                        }
                    }

                    if (childGameObject != null)
                    {
                        // Destroy only takes effect at the end of the frame, so the rename keeps
                        // same-frame name searches, such as the reuse lookup in
                        // InstanciateMeshInfos, from matching the dying object.
                        childGameObject.name += "_DESTROY";
                        MonoBehaviour.Destroy(childGameObject);
                        childGameObject = null;
                    }
                }
            }

            /// <summary>
            /// Fetches the object from the GameObject provider and stores it in the record of the
            /// first item waiting on that name. It then drops that id, and the key once its list is
            /// empty. The completion check runs after the store, so the asset that just arrived
            /// counts.
            /// </summary>
            private void OnMeshAssetLoaded(string assetUrl)
            {
                GameObject loadedAsset = Provider<GameObject>.instance.Get(assetUrl);

                uint itemId = _loadingMeshAssets[assetUrl][0];
                LoadingItemAsset loadingItemAsset = parent.loadingItemAssets[itemId];
                loadingItemAsset.meshAssets[assetUrl] = loadedAsset;
                _loadingMeshAssets[assetUrl].Remove(itemId);
                if (_loadingMeshAssets[assetUrl].Count == 0)
                {
                    _loadingMeshAssets.Remove(assetUrl);
                }

                if (parent.IsAllItemAssetsLoaded(loadingItemAsset))
                {
                    parent.OnAllItemAssetsLoaded(loadingItemAsset);
                }
            }
        }

        /// <summary>
        /// Texture side: uses the same waiting-list bookkeeping as meshes, then writes textures
        /// into the materials of the subcategory's renderers. The shader property depends on the
        /// owner (rider or horse), the chunk's targeted category and its ramp flag.
        /// </summary>
        public class TextureInfosHandler
        {
            /// <summary>
            /// Maps the horse coat layers, coat and leg patterns and saddle cloth to their shader
            /// properties. Any other non-ramp horse chunk goes to the material's main texture.
            /// </summary>
            private static readonly Dictionary<ItemSubCategoryType, string> _HORSE_SHADER_PARAMS = new Dictionary<ItemSubCategoryType, string>()
        {
            {ItemSubCategoryType.PRIMARY_COAT, ShaderModel.PRIMARY_COAT_SHADER_PARAM},
            {ItemSubCategoryType.SECONDARY_COAT, ShaderModel.SECONDARY_COAT_SHADER_PARAM},
            {ItemSubCategoryType.TERTIARY_COAT, ShaderModel.TERTIARY_COAT_SHADER_PARAM},
            {ItemSubCategoryType.COAT_PATTERN, ShaderModel.COAT_PATTERN_SHADER_PARAM},
            {ItemSubCategoryType.LEGS_PATTERN, ShaderModel.LEGS_PATTERN_SHADER_PARAM},
            {ItemSubCategoryType.SADDLE_CLOTH, ShaderModel.STUFF_SHADER_PARAM}
        };
            public CustomizationMediator.ItemCustomizationHandler parent;

            private LoadAssetService _loadAssetService;
            private ApplicationModel _applicationModel;
            private CompositingModel _compositingModel;
            private InventoryModel _inventoryModel;
            private PreviewModel _previewModel;
            private ShaderModel _shaderModel;
            private UserModel _userModel;

            /// <summary>
            /// Texture name to waiting item ids, in request order; OnTextureAssetLoaded serves the
            /// first id on each callback.
            /// </summary>
            private Dictionary<string, List<uint>> _loadingTextureAssets = new Dictionary<string, List<uint>>();

            public TextureInfosHandler(CustomizationMediator.ItemCustomizationHandler parent, LoadAssetService loadAssetService, ApplicationModel applicationModel, CompositingModel compositingModel, InventoryModel inventoryModel, PreviewModel previewModel, ShaderModel shaderModel, UserModel userModel)
            {
                this.parent = parent;
                _loadAssetService = loadAssetService;
                _applicationModel = applicationModel;
                _compositingModel = compositingModel;
                _inventoryModel = inventoryModel;
                _previewModel = previewModel;
                _shaderModel = shaderModel;
                _userModel = userModel;
            }

            /// <summary>
            /// Records the item id under each texture name and issues one load per chunk, each with
            /// its own signal.
            /// </summary>
            public void LoadTextureInfos(LoadingItemAsset loadingItemAsset)
            {
                TextureChunk textureChunk = null;
                for (int i = 0; i < loadingItemAsset.textureInfos.textureChunks.Count; i++)
                {
                    textureChunk = loadingItemAsset.textureInfos.textureChunks[i];

                    if (!_loadingTextureAssets.ContainsKey(textureChunk.textureFullName))
                    {
                        _loadingTextureAssets.Add(textureChunk.textureFullName, new List<uint>());
                    }
                    _loadingTextureAssets[textureChunk.textureFullName].Add(loadingItemAsset.itemId);

                    Signal<string> callback = new Signal<string>();
                    callback.Bind(OnTextureAssetLoaded);
                    _loadAssetService.LoadTextureAssetCallback(textureChunk.assetBundleName, textureChunk.textureFullName, callback);
                }
            }

            /// <summary>
            /// Releases each chunk's texture by name; material slots are left set until
            /// DestroyTextureInfos clears them.
            /// </summary>
            public void UnloadTextureInfos(LoadingItemAsset loadingItemAsset)
            {
                for (int i = 0; i < loadingItemAsset.textureInfos.textureChunks.Count; i++)
                {
                    _loadAssetService.DoneWith(loadingItemAsset.textureInfos.textureChunks[i].textureFullName);
                }
            }

            /// <summary>
            /// Applies each chunk's loaded texture to every renderer of the item's subcategory,
            /// with rider or horse properties chosen by comparing the owner id with RIDER_OWNER_ID.
            /// For rider non-ramp chunks, it then applies a skin color taken from the equipped
            /// face's color variants.
            /// </summary>
            public void InstanciateTextureInfos(LoadingItemAsset loadingItemAsset)
            {
                List<Renderer> itemRenderers = parent.renderers[loadingItemAsset.subCategory];
                TextureChunk textureChunk = null;
                Texture2D textureChunkAsset = null;
                for (int i = 0; i < loadingItemAsset.textureInfos.textureChunks.Count; i++)
                {
                    textureChunk = loadingItemAsset.textureInfos.textureChunks[i];
                    textureChunkAsset = loadingItemAsset.textureAssets[textureChunk.textureFullName];
                    if (parent.owner.uniqueId == InventoryModel.RIDER_OWNER_ID)
                    {
                        SetRiderShaderParam(itemRenderers, textureChunk.targetedChunkCategory, textureChunkAsset, textureChunk.isRamp);

                        // patch colorvariants
                        if (!textureChunk.isRamp)
                        {
                            Item equippedFace = _inventoryModel.GetEquippedItemByItemSubCategoryType(InventoryModel.RIDER_OWNER_ID, ItemSubCategoryType.FACE);

                            Item skin = null;
                            // In STORE and GIFT_BOX a previewed skin takes priority when its id is
                            // valid; otherwise, or when nothing is previewed, the equipped skin is
                            // used.
                            if (_applicationModel.applicationState == ApplicationState.STORE || _applicationModel.applicationState == ApplicationState.GIFT_BOX)
                            {
                                if (_previewModel != null)
                                {
                                    IdentifierWrapper previewedItemIdWrapper = _previewModel.GetPreviewedItemId(_applicationModel.applicationState, 
                                        ItemMainCategoryType.RIDER_ITEM, ItemSubCategoryType.SKIN);
                                    if (previewedItemIdWrapper.isValid)
                                    {
                                        skin = _inventoryModel.GetItemById(previewedItemIdWrapper.id);
                                    }
                                }
                            }
                            if (skin == null)
                            {
                                skin = _inventoryModel.GetEquippedItemByItemSubCategoryType(InventoryModel.RIDER_OWNER_ID, ItemSubCategoryType.SKIN);
                            }

                            // S'il y a des variantes colorées
                            if (equippedFace.colorVariants != null && equippedFace.colorVariants.Count > 0 && skin != null)
                            {
                                // On cherche si parmi ces variantes la peau équipée en fait partie
                                for (int j = 0; j < equippedFace.colorVariants.Count; j++)
                                {
                                    // Si c'est le cas
                                    if (equippedFace.colorVariants[j].itemId == skin.uniqueId)
                                    {
                                        // Si la skin est équipée, il faut affecter la couleur skin en plus de mettre à jour la texture de skin
                                        if (loadingItemAsset.subCategory == ItemSubCategoryType.SKIN)
                                        {
                                            // on Update tous les objets du shader pour appliquer le changement de couleur
                                            foreach (List<Renderer> listRenderers in parent.renderers.Values)
                                            {
                                                // When the item being applied is the skin itself,
                                                // the color goes to every renderer of every
                                                // subcategory, so all rider pieces take the new skin
                                                // tone. Null lists and null renderers are skipped.
                                                if (listRenderers != null)
                                                {
                                                    for (int k = 0; k < listRenderers.Count; k++)
                                                    {
                                                        if (listRenderers[k] != null)
                                                        {
                                                            listRenderers[k].material.SetColor(ShaderModel.RIDER_SKIN_COLOR_PARAM, equippedFace.colorVariants[j].color);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else // Sinon c'est la variante colorée de la peau équipée
                                        {
                                            // Any other item only recolors its own renderers, so a
                                            // newly placed piece matches the skin already worn.
                                            for (int k = 0; k < itemRenderers.Count; k++)
                                            {
                                                itemRenderers[k].material.SetColor(ShaderModel.RIDER_SKIN_COLOR_PARAM, equippedFace.colorVariants[j].color);
                                            }
                                        }
                                        // Only the first face variant matching the skin is
                                        // applied.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        SetHorseShaderParam(itemRenderers, textureChunk.targetedChunkCategory, textureChunkAsset, textureChunk.isRamp);
                    }
                }
            }

            /// <summary>
            /// Gives the first renderer of the subcategory the owner's composited material as its
            /// shared material. If that material has no composited texture yet, it sets the first
            /// texture CompositingModel holds for this player and owner. The list needs at least
            /// one renderer.
            /// </summary>
            public void InstanciateCompositedTextureInfos(LoadingItemAsset loadingItemAsset)
            {
                uint ownerId = parent.owner.uniqueId;
                List<Renderer> itemRenderers = parent.renderers[loadingItemAsset.subCategory];
                // sharedMaterial is shared, so the change reaches every renderer using this
                // material, not only this item.
                itemRenderers[0].sharedMaterial = _shaderModel.GetCompositedMaterial(ownerId);
                if (ownerId == InventoryModel.RIDER_OWNER_ID)
                {
                    // The texture is set only when the slot is empty, so a material that was
                    // already composited is left untouched.
                    if (itemRenderers[0].sharedMaterial.GetTexture(ShaderModel.RIDER_COMPOSITED_SHADER_PARAM) == null)
                    {
                        List<Texture2D> compositedTextures = _compositingModel.GetCompositedTextures(_userModel.playerId, ownerId);
                        itemRenderers[0].sharedMaterial.SetTexture(ShaderModel.RIDER_COMPOSITED_SHADER_PARAM, compositedTextures[0]);
                    }
                }
                else
                {
                    if (itemRenderers[0].sharedMaterial.GetTexture(ShaderModel.HORSE_COMPOSITED_SHADER_PARAM) == null)
                    {
                        List<Texture2D> compositedTextures = _compositingModel.GetCompositedTextures(_userModel.playerId, ownerId);
                        itemRenderers[0].sharedMaterial.SetTexture(ShaderModel.HORSE_COMPOSITED_SHADER_PARAM, compositedTextures[0]);
                    }
                }
            }

            /// <summary>
            /// Clears each chunk's slot by passing null through the same setter used to apply it,
            /// so the cleared property is the one that was set. A null renderer list makes this a
            /// no-op.
            /// </summary>
            public void DestroyTextureInfos(LoadingItemAsset loadingItemAsset)
            {
                TextureInfos textureInfos = loadingItemAsset.textureInfos;
                TextureChunk textureChunk = null;
                List<Renderer> itemRenderers = parent.renderers[loadingItemAsset.subCategory];
                if (itemRenderers != null)
                {
                    for (int i = 0; i < textureInfos.textureChunks.Count; i++)
                    {
                        textureChunk = textureInfos.textureChunks[i];
                        if (parent.owner.uniqueId == InventoryModel.RIDER_OWNER_ID)
                            SetRiderShaderParam(itemRenderers, textureChunk.targetedChunkCategory, null, textureChunk.isRamp);
                        else
                            SetHorseShaderParam(itemRenderers, textureChunk.targetedChunkCategory, null, textureChunk.isRamp);
                    }
                }
            }

            /// <summary>
            /// Empties both the composited and the composited-ramp slots on the shared material, so
            /// other renderers using that material lose them too.
            /// </summary>
            public void DestroyCompositedTextureInfos(LoadingItemAsset loadingItemAsset)
            {
                List<Renderer> itemRenderers = parent.renderers[loadingItemAsset.subCategory];
                if (parent.owner.uniqueId == InventoryModel.RIDER_OWNER_ID)
                {
                    itemRenderers[0].sharedMaterial.SetTexture(ShaderModel.RIDER_COMPOSITED_SHADER_PARAM, null);
                    itemRenderers[0].sharedMaterial.SetTexture(ShaderModel.RIDER_COMPOSITED_RAMPS_SHADER_PARAM, null);
                }
                else
                {
                    itemRenderers[0].sharedMaterial.SetTexture(ShaderModel.HORSE_COMPOSITED_SHADER_PARAM, null);
                    itemRenderers[0].sharedMaterial.SetTexture(ShaderModel.HORSE_COMPOSITED_RAMPS_SHADER_PARAM, null);
                }
            }


            /// <summary>
            /// Ramps go to the skin ramp for SKIN, to the common ramp for HAT, HAIR_COLOR and
            /// HAIR_CUT, and to the clothes ramp for anything else. Non-ramp textures all go to
            /// RIDER_SHADER_PARAM. Using .material gives each renderer its own material instance.
            /// Null renderers are skipped.
            /// </summary>
            private void SetRiderShaderParam(List<Renderer> itemRenderers, ItemSubCategoryType subCategory, Texture2D texture, bool isRamp)
            {
                if (isRamp)
                {
                    if (subCategory == ItemSubCategoryType.SKIN)
                    {
                        for (int i = 0; i < itemRenderers.Count; i++)
                        {
                            if (itemRenderers[i] != null)
                                itemRenderers[i].material.SetTexture(ShaderModel.RIDER_SKIN_RAMP_SHADER_PARAM, texture);

                        }
                    }
                    else if (subCategory == ItemSubCategoryType.HAT || subCategory == ItemSubCategoryType.HAIR_COLOR || subCategory == ItemSubCategoryType.HAIR_CUT)
                    {
                        for (int i = 0; i < itemRenderers.Count; i++)
                        {
                            if (itemRenderers[i] != null)
                                itemRenderers[i].material.SetTexture(ShaderModel.RAMP_SHADER_PARAM, texture);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < itemRenderers.Count; i++)
                        {
                            if (itemRenderers[i] != null)
                                itemRenderers[i].material.SetTexture(ShaderModel.RIDER_CLOTHES_RAMP_SHADER_PARAM, texture);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < itemRenderers.Count; i++)
                    {
                        if (itemRenderers[i] != null)
                            itemRenderers[i].material.SetTexture(ShaderModel.RIDER_SHADER_PARAM, texture);
                    }
                }
            }

            /// <summary>
            /// A horse ramp is copied into a new texture of the same size and format, with its
            /// filter mode and without mipmaps, and that one copy is set on every renderer.
            /// GetPixels32 requires the source to be readable. A null ramp becomes Unity's white
            /// texture, so clearing leaves a neutral ramp rather than an empty slot.
            /// </summary>
            private void SetHorseShaderParam(List<Renderer> itemRenderers, ItemSubCategoryType subCategory, Texture2D texture, bool isRamp)
            {
                if (isRamp)
                {
                    Texture2D copy = Texture2D.whiteTexture;
                    if (texture != null)
                    {
                        copy = new Texture2D(texture.width, texture.height, texture.format, false);
                        copy.filterMode = texture.filterMode;
                        Color32[] textureDatas = texture.GetPixels32();
                        copy.SetPixels32(textureDatas);
                        copy.Apply();
                    }
                    for (int i = 0; i < itemRenderers.Count; i++)
                    {
                        if (itemRenderers[i] != null)
                            itemRenderers[i].material.SetTexture(ShaderModel.RAMP_SHADER_PARAM, copy);
                    }
                }
                else
                {
                    // Non-ramp chunks use the mapped coat or saddle-cloth property when there is
                    // one, and the main texture otherwise.
                    if (_HORSE_SHADER_PARAMS.ContainsKey(subCategory))
                    {
                        for (int i = 0; i < itemRenderers.Count; i++)
                        {
                            if (itemRenderers[i] != null)
                                itemRenderers[i].material.SetTexture(_HORSE_SHADER_PARAMS[subCategory], texture);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < itemRenderers.Count; i++)
                        {
                            if (itemRenderers[i] != null)
                                itemRenderers[i].material.mainTexture = texture;
                        }
                    }
                }
            }

            /// <summary>
            /// Same steps as OnMeshAssetLoaded, using the Texture2D provider and the texture
            /// waiting list.
            /// </summary>
            private void OnTextureAssetLoaded(string assetUrl)
            {
                Texture2D loadedAsset = Provider<Texture2D>.instance.Get(assetUrl);

                uint itemId = _loadingTextureAssets[assetUrl][0];
                LoadingItemAsset loadingItemAsset = parent.loadingItemAssets[itemId];
                loadingItemAsset.textureAssets[assetUrl] = loadedAsset;
                _loadingTextureAssets[assetUrl].Remove(itemId);
                if (_loadingTextureAssets[assetUrl].Count == 0)
                {
                    _loadingTextureAssets.Remove(assetUrl);
                }

                if (parent.IsAllItemAssetsLoaded(loadingItemAsset))
                {
                    parent.OnAllItemAssetsLoaded(loadingItemAsset);
                }
            }
        }
    }
}
