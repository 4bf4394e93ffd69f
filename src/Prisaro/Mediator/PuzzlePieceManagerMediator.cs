using System;
using Assets.Source.Service;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Type;
using Ownion.Mediator;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using QuestTool.Scenaries;
using UIManager;
using UnityEngine;

namespace Prisaro.Mediator
{
	public class PuzzlePieceManagerMediator : AbstractMediator
	{
		public static readonly object externalLoading = new object();
		private static readonly float REACH_RADIUS = 2f;

		private MapModel _mapModel;
		private PlayerModel _playerModel;
		private UserModel _userModel;
		private ActivityModel _activityModel;
		private PuzzlePieceModel _puzzlePieceModel;
		private HiddenCollectibleModel _hiddenCollectibleModel;
		private AssetPoolService _assetPoolService;
		private bool _placed;

		public PuzzlePieceManagerMediator() { }

		public override void Initialize()
		{
			_mapModel = WaitModel<MapModel>();
			_playerModel = WaitModel<PlayerModel>();
			_userModel = GetModel<UserModel>();
			_activityModel = WaitDuplicate<ActivityModel>(_mapModel.sceneId);
			_puzzlePieceModel = WaitModel<PuzzlePieceModel>();
			_hiddenCollectibleModel = WaitModel<HiddenCollectibleModel>();
			_assetPoolService = GetService<AssetPoolService>();
		}

		public override void ModelsReady()
		{
			_puzzlePieceModel.pieceCollected.Bind(PieceCollectedHandler);
			_hiddenCollectibleModel.collected.Bind(HiddenCollectibleCollectedHandler);
			_puzzlePieceModel.stateChanged.Bind(CollectiblesReadyHandler);
			_hiddenCollectibleModel.stateChanged.Bind(CollectiblesReadyHandler);
			CollectiblesReadyHandler(ModelState.READY);
			Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, externalLoading));
		}

		private void CollectiblesReadyHandler(ModelState state)
		{
			if (_placed || _puzzlePieceModel.state != ModelState.READY || _hiddenCollectibleModel.state != ModelState.READY)
			{
				return;
			}
			_placed = true;
			foreach (PuzzlePiece piece in _puzzlePieceModel.puzzlePieces)
			{
				if (piece.mapId == _mapModel.sceneId && !_puzzlePieceModel.collected.Contains(piece.uid))
				{
					PlacePiece(piece);
				}
			}
			PlaceTreasure();
			foreach (HiddenCollectible hiddenCollectible in _hiddenCollectibleModel.GetAllHiddenCollectible(_mapModel.sceneId))
			{
				PlaceHiddenCollectible(hiddenCollectible);
			}
		}

		private void PlacePiece(PuzzlePiece piece)
		{
			Place(piece.prefab, piece.position, () =>
			{
				Dispatcher.Dispatch(new CollectPuzzlePieceEvent(CollectPuzzlePieceEvent.COLLECT_PIECE, piece, (uint)_mapModel.sceneId));
			});
		}

		private void PlaceTreasure()
		{
			PuzzleTreasure treasure;
			if (_userModel.puzzleTreasureCollected == 0 && _puzzlePieceModel.treasures.TryGetValue(_mapModel.sceneId, out treasure) &&
				_puzzlePieceModel.puzzlePieces.TrueForAll(piece => _puzzlePieceModel.collected.Contains(piece.uid)))
			{
				Place(treasure.prefab, treasure.position, () =>
				{
					Dispatcher.Dispatch(new CollectPuzzlePieceEvent(CollectPuzzlePieceEvent.COLLECT_TREASURE, null, (uint)_mapModel.sceneId));
				});
			}
		}

		private void PlaceHiddenCollectible(HiddenCollectible hiddenCollectible)
		{
			int index = _hiddenCollectibleModel.NextToGrab(hiddenCollectible);
			if (index < 0)
			{
				return;
			}
			Place(hiddenCollectible.prefab, hiddenCollectible.positions[index], () =>
			{
				int activity = hiddenCollectible.groupId + ActivityVisibilityOffsetEnum.HIDDEN;
				if (!_activityModel.visibleActivity.Contains(activity))
				{
					Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.SET_VISIBLE_ACTIVITY, _mapModel.sceneId, activity));
				}
				Dispatcher.Dispatch(new CollectHiddenCollectibleEvent(CollectHiddenCollectibleEvent.COLLECT, hiddenCollectible, (uint)_mapModel.sceneId));
				PlaceHiddenCollectible(hiddenCollectible);
			});
		}

		private void Place(string prefab, Vector3 position, Action reached)
		{
			GameObject collectible = _assetPoolService.LoadGameObject(prefab);
			collectible.transform.SetParent(transform);
			collectible.transform.position = position;
			Vision vision = new Vision();
			vision.visionFieldOfView = 360f;
			vision.visionSphereRadius = REACH_RADIUS;
			Agent agent = new Agent();
			agent.AddModule<BodyModule>(new BodyModule(position, Quaternion.identity, new Body()));
			agent.AddModule<VisionModule>(new VisionModule(vision));
			agent.GetModule<VisionModule>().BindOnSight(_playerModel.agent.id, player =>
			{
				_playerModel.environment.RemoveAgent(agent);
				_assetPoolService.DestroyAsset(prefab, collectible);
				reached();
			});
			_playerModel.environment.AddAgent(agent);
		}

		private void PieceCollectedHandler(PuzzlePiece puzzlePiece)
		{
			int collected = _puzzlePieceModel.GetNumCollected(puzzlePiece.mapId);
			int total = _puzzlePieceModel.GetNumPieces(puzzlePiece.mapId);
			PuzzlePiecePopup popup = (PuzzlePiecePopup)PopupManager.instance.PushView((int)PopUpNames.PUZZLE_PIECE);
			if (collected == total)
			{
				popup.completedMapId = puzzlePiece.mapId;
			}
			popup.FillPuzzlePiecePopup(collected, total, puzzlePiece.mapId, true);
			popup.cancelSignal.Bind(CancelPopupHandler);
			PlaceTreasure();
		}

		private void HiddenCollectibleCollectedHandler(HiddenCollectible hiddenCollectible)
		{
			int collected = 0;
			int total = 0;
			foreach (HiddenCollectible current in _hiddenCollectibleModel.GetAllHiddenCollectible(_mapModel.sceneId))
			{
				collected += current.numCollected;
				total += current.positions.Count;
			}
			AbstractPopupView popup = PopupManager.instance.PushView((int)PopUpNames.HIDDEN_COLLECTIBLE_INFORMATIVE);
			popup.UpdateText("Count", collected + "/" + total);
			popup.cancelSignal.Bind(CancelPopupHandler);
		}

		private void CancelPopupHandler(int popupId)
		{
			PopupManager.instance.PopView();
		}

		public override void Destroy()
		{
			if (_puzzlePieceModel != null && _puzzlePieceModel.pieceCollected.HasCallback(PieceCollectedHandler))
			{
				_puzzlePieceModel.pieceCollected.Unbind(PieceCollectedHandler);
				_puzzlePieceModel.stateChanged.Unbind(CollectiblesReadyHandler);
				_hiddenCollectibleModel.collected.Unbind(HiddenCollectibleCollectedHandler);
				_hiddenCollectibleModel.stateChanged.Unbind(CollectiblesReadyHandler);
			}
		}
	}
}
