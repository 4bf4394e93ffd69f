/*
 * Creates the anchor objects that the reins attach to on the rider's hands and on the horse's neck
 * and head bones, one set per side, and gives rein materials to the GPUReinsView on the same
 * object. Initialize clones the prefab under each reference point and fetches the models, using
 * VisitingPaddockModel when it exists. ModelsReady binds the customization and application-state
 * events, then replays the current state. In game or paddock, the equipped reins item of the
 * current horse goes through the same handler as the instantiate event. Destroy removes the
 * anchors and unbinds the handlers.
 */
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Customization;
using Prisaro.Type.Enum;
using Prisaro.View;
using Ownion.Mediator;
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.Mediator.Player {

	[AddComponentMenu("Scripts/Prisaro/Mediator/Player/Reins/ReinsMediator")]
	public class ReinsMediator : AbstractMediator {

		/// <summary>
		/// Cloned once per control point and per side, so each side gets its own set of anchors.
		/// </summary>
		[SerializeField] private GameObject _reinsControlPointPrefab = null;
		[SerializeField] ReinsControlPoint _leftHandControlPoint = null;
		[SerializeField] ReinsControlPoint _rightHandControlPoint = null;
		/// <summary>
		/// Order is neck 1, neck 2, head, and each side's list keeps that order after its hand
		/// anchor.
		/// </summary>
		[SerializeField] List<ReinsControlPoint> _reinsControlPoints = null;
		private List<GameObject> _leftReinsControlPointGOs;
		private List<GameObject> _rightReinsControlPointGOs;

		private static readonly string RIDER_LEFT_HAND = "BipF L Hand";
		private static readonly string RIDER_RIGHT_HAND = "BipF R Hand";
		private static readonly string HORSE_HEAD = "Bip_Horse Head";
		private static readonly string HORSE_NECK_1 = "Bip_Horse Neck1";
		private static readonly string HORSE_NECK_2 = "Bip_Horse Neck2";
		private static readonly string LEFT_REIN_CONTROL_POINT_PREFIX = "ReinsControlPoint_L_";
		private static readonly string RIGHT_REIN_CONTROL_POINT_PREFIX = "ReinsControlPoint_R_";
		private static readonly uint REIN_CONTROL_POINT_COUNT = 4;

		private GPUReinsView _GPUReinsView;
		private LoadAssetService _loadAssetService;
		private ApplicationModel _applicationModel;
		private CustomizationModel _customizationModel;
		private Interface.IHorseModel _horsesModel;
        private InventoryModel _inventoryModel;
        private VisitingPaddockModel _visitingPaddockModel;

		/// <summary>
		/// Offsets are local to the referenced bone and are mirrored on z for the left side.
		/// </summary>
		public ReinsMediator () {
			_leftHandControlPoint = new ReinsControlPoint(null, RIDER_LEFT_HAND, new Vector3(-0.0536f, 0F, -0.051f));
			_rightHandControlPoint = new ReinsControlPoint(null, RIDER_RIGHT_HAND, new Vector3(-0.0536f, 0F, -0.051f));

			List<ReinsControlPoint> tempReinsControlPoints = new List<ReinsControlPoint>();
			tempReinsControlPoints.Add(new ReinsControlPoint(null, HORSE_NECK_1, new Vector3(0F, 0F, -0.425f)));
			tempReinsControlPoints.Add(new ReinsControlPoint(null, HORSE_NECK_2, new Vector3(0.02F, 0.35f, -0.23f)));
			tempReinsControlPoints.Add(new ReinsControlPoint(null, HORSE_HEAD, new Vector3(0.09F, 0.43f, -0.08f)));
            _reinsControlPoints = tempReinsControlPoints;
		}

		public override void Initialize () {
			_GPUReinsView = GetComponent<GPUReinsView>();

			_leftReinsControlPointGOs = new List<GameObject>();
			_rightReinsControlPointGOs = new List<GameObject>();
			// Hands are added first, so index 0 of each list is the hand. Each name reads the
			// list's Count before the Add, so the left side is named L_0 (hand), L_1, L_2 and L_3
			// (head).
			_leftReinsControlPointGOs.Add(CreateReinsControlPoint(_leftHandControlPoint, true));
			_rightReinsControlPointGOs.Add(CreateReinsControlPoint(_rightHandControlPoint, false));
			for (int i = 0; i < _reinsControlPoints.Count; i++)
			{
				_leftReinsControlPointGOs.Add(CreateReinsControlPoint(_reinsControlPoints[i], true));
				_rightReinsControlPointGOs.Add(CreateReinsControlPoint(_reinsControlPoints[i], false));
			}

			_loadAssetService = GetService<LoadAssetService>();
			_applicationModel = GetModel<ApplicationModel>();
			_customizationModel = WaitModel<CustomizationModel>();
			_inventoryModel = WaitModel<InventoryModel>();

			// When the visiting model exists, it serves as both the horse source and the
			// equipped-items source. OnApplicationStateChanged makes the same check, so both
			// places must agree.
			if (ModelExists<VisitingPaddockModel>())
			{
				_horsesModel = WaitModel<VisitingPaddockModel>();
				_visitingPaddockModel = WaitModel<VisitingPaddockModel>();
			}
			else
			{
				_horsesModel = WaitModel<HorsesModel>();
			}
		}

        public override void Destroy()
		{
			DestroyReinsControlPointGOs(_leftReinsControlPointGOs);
			DestroyReinsControlPointGOs(_rightReinsControlPointGOs);
			// These null and HasCallback checks let Destroy run even when ModelsReady never bound
			// the handlers.
			if (_applicationModel != null)
			{
				if (_applicationModel.applicationStateChanged.HasCallback(OnApplicationStateChanged))
				{
					_applicationModel.applicationStateChanged.Unbind(OnApplicationStateChanged);
				}
			}
			if (_customizationModel != null)
			{
				if (_customizationModel.instanciateItem.HasCallback(OnInstanciateItem))
				{
					_customizationModel.instanciateItem.Unbind(OnInstanciateItem);
				}
				if (_customizationModel.destroyItem.HasCallback(OnDestroyItem))
				{
					_customizationModel.destroyItem.Unbind(OnDestroyItem);
				}
			}
		}

		private void DestroyReinsControlPointGOs(List<GameObject> reinsControlPointGOs)
		{
			if (reinsControlPointGOs != null)
			{
				// Each anchor is destroyed, then the list is cleared, so the exposed lists end up
				// empty.
				for (int i = 0; i < reinsControlPointGOs.Count; i++)
				{
					Destroy(reinsControlPointGOs[i]);
					reinsControlPointGOs[i] = null;
				}
				reinsControlPointGOs.Clear();
				reinsControlPointGOs = null;
			}
		}

		public override void ModelsReady () {
			_customizationModel.instanciateItem.Bind(OnInstanciateItem);
            _customizationModel.destroyItem.Bind(OnDestroyItem);
			_applicationModel.applicationStateChanged.Bind(OnApplicationStateChanged);
            // Replays the current state, so the reins get materials even when the game or paddock
            // was already active before the models were ready.
            OnApplicationStateChanged (_applicationModel.applicationState);
		}

		void OnApplicationStateChanged (ApplicationState state)
		{
			// Any other state leaves the reins materials as they are.
			if (state == ApplicationState.IN_GAME || state == ApplicationState.PADDOCK)
			{
				// IN_GAME reads the current horse, and PADDOCK reads the current paddock horse.
				Horse horse = state == ApplicationState.IN_GAME ? _horsesModel.GetCurrentHorse() : _horsesModel.GetCurrentPaddockHorse();
                Item item = null;
                if (ModelExists<VisitingPaddockModel>())
                {
                    // The equipped item id is looked up first by horse id, then by the REINS
                    // sub-category.
                    item = _inventoryModel.GetItemById(_visitingPaddockModel.equippedItems[horse.id][ItemSubCategoryType.REINS]);
                }
                else
                {
                    item = _inventoryModel.GetEquippedItemByItemSubCategoryType(horse.id, ItemSubCategoryType.REINS);
                }
				// Routed through OnInstanciateItem, so state changes and customization events
				// build the materials the same way.
				OnInstanciateItem(new InstanciateItemParameters(new CustomizationOwner(this, horse.id), _customizationModel.CreateLoadingItemAsset(0, item), false, true, true));
			}
		}

		private void OnInstanciateItem(InstanciateItemParameters parameters)
		{
			// Materials are rebuilt only when both texture and material infos are requested.
			if (parameters.instanciateTextureInfos && parameters.instanciateMaterialInfos)
			{
				// Splits the chunks into ramp and base lists, keeping their order, so the i-th
				// base texture pairs with the i-th ramp texture.
				List<TextureChunk> reinsTextureChunks = new List<TextureChunk>();
				List<TextureChunk> reinsRampTextureChunks = new List<TextureChunk>();
				for (int i = 0; i < parameters.loadingItemAsset.textureInfos.textureChunks.Count; i++)
				{
					if (parameters.loadingItemAsset.textureInfos.textureChunks[i].isRamp)
					{
						reinsRampTextureChunks.Add(parameters.loadingItemAsset.textureInfos.textureChunks[i]);
					}
					else
					{
						reinsTextureChunks.Add(parameters.loadingItemAsset.textureInfos.textureChunks[i]);
					}
				}

				List<Material> reinsMaterials = new List<Material>();
				float width = 0;
				MaterialChunk materialChunk = null;

				// One material per material chunk, cloned from the view's template so the template
				// itself stays unchanged. Base textures are indexed by i, so there must be at
				// least as many non-ramp chunks as material chunks.
				for (int i = 0, iLength = parameters.loadingItemAsset.materialInfos.materialChunks.Count; i < iLength; i++)
				{
					Material reinsMaterial = new Material(_GPUReinsView.reinsMaterial);
					materialChunk = parameters.loadingItemAsset.materialInfos.materialChunks[i];
					reinsMaterial.mainTexture = _loadAssetService.LoadTextureAsset(reinsTextureChunks[i].assetBundleName, reinsTextureChunks[i].textureFullName);

					// The ramp texture is optional: chunks beyond the number of ramp textures keep
					// the template's ramp.
					if (i < reinsRampTextureChunks.Count)
					{
						reinsMaterial.SetTexture(ShaderModel.RAMP_SHADER_PARAM, _loadAssetService.LoadTextureAsset(reinsRampTextureChunks[i].assetBundleName, reinsRampTextureChunks[i].textureFullName));
					}
					
					reinsMaterial.mainTextureScale = materialChunk.tiling;
					reinsMaterial.mainTextureOffset = materialChunk.offset;

					reinsMaterials.Add(reinsMaterial);

					// Overwritten on each pass, so the last chunk's width is the one passed. With
					// no chunks, an empty list and width 0 are sent.
					width = materialChunk.width;
				}
				_GPUReinsView.UpdateReinsMaterials(reinsMaterials, width);
			}
		}

		private void OnDestroyItem(DestroyItemParameters parameters)
		{
			if (parameters.destroyTextureInfos && parameters.destroyMaterialInfos)
			{
				// Releases every texture chunk by its full name, ramps included.
				for (int i = 0, iLength = parameters.loadingItemAsset.textureInfos.textureChunks.Count; i < iLength; i++)
				{
					_loadAssetService.DoneWith(parameters.loadingItemAsset.textureInfos.textureChunks[i].textureFullName);
				}
			}
		}

		private GameObject CreateReinsControlPoint(ReinsControlPoint reinControlPoint, bool leftSide)
		{
			// Parented under the referenced bone, so the anchor follows that bone's animation.
			GameObject newReinsControlPointGO = Instantiate(_reinsControlPointPrefab);
			newReinsControlPointGO.name = GetReinsControlPointName(leftSide);
			newReinsControlPointGO.transform.parent = reinControlPoint.ReferencedGameObject.transform;
			newReinsControlPointGO.transform.localPosition = GetReinsControlPointOffset(reinControlPoint.Offset, leftSide);
			newReinsControlPointGO.transform.localRotation = Quaternion.identity;
			return newReinsControlPointGO;
		}

		private string GetReinsControlPointName(bool leftSide)
		{
			return leftSide ? LEFT_REIN_CONTROL_POINT_PREFIX + _leftReinsControlPointGOs.Count.ToString() : RIGHT_REIN_CONTROL_POINT_PREFIX + _rightReinsControlPointGOs.Count.ToString();
		}

		private Vector3 GetReinsControlPointOffset(Vector3 offset, bool leftSide)
		{
			// The left side negates z. For example, neck 1 (0, 0, -0.425) becomes (0, 0, 0.425) on
			// the left and stays unchanged on the right.
			return leftSide ? new Vector3(offset.x, offset.y, -offset.z) : offset;
		}

		/// <summary>
		/// Null before Initialize. Index 0 is the hand, and indices 1 to 3 are neck 1, neck 2 and
		/// head.
		/// </summary>
		public List<GameObject> LeftReinsControlPointGOs { get { return _leftReinsControlPointGOs; } }
		public List<GameObject> RightReinsControlPointGOs { get { return _rightReinsControlPointGOs; } }
	}
}
