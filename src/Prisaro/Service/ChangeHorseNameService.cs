/*
 * Runs the naming popup shown when the player gets a new horse, then places that horse and changes
 * the application state. A new horse waits until the language model is DONE and, while the
 * duplicate-item service is working, until that service reports all duplicates removed; only then
 * is the popup pushed. Ride or customize names the horse and then either dispatches a stable swap,
 * which NewHorsePlacedHandler finishes when the stable updates, or closes the popup directly. When
 * the popup is hidden, PopupHiddenHandler dispatches the chosen state. _newHorse holds the horse
 * through every step and is cleared once the horse is handled or cancelled.
 */
using System;
using System.Collections.Generic;
using Ownion.Service;
using Avocadow.Type;
using Prisaro.Type;
using Prisaro.Model;
using Ownion.Perf;
using System.Diagnostics;
using Ownion.Resource;
using Prisaro.Event;
using Prisaro.View;
using Ownion.ICommand;
using Ownion.Event;
using Ownion.Model;
using OwnionLang.Model;
using Avocadow.Debug;
using Avocadow.Bind;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	public partial class ChangeHorseNameService : AbstractService 
	{
		private HorsesModel _horsesModel;
		private LangModel _langModel;
		private InGameNotificationService _inGameNotifactionService;
		private ChangeHorseNamePopupView _changeHorseNamePopupView;
		private Horse _newHorse;
		/// <summary>
		/// Set by the last ride or customize click and read when the popup hides. It is not reset
		/// between popups, so it is IN_GAME by default only for the first popup.
		/// </summary>
		private ApplicationState _nextApplicationState = ApplicationState.IN_GAME;
		private DuplicatedItemsService _duplicatedItemService;

		public ChangeHorseNameService() : base()
		{
		}

		public override void Start()
		{
			_horsesModel = GetModel<HorsesModel>();
			_langModel = GetModel<LangModel>();

			_inGameNotifactionService = GetService<InGameNotificationService>();
			_duplicatedItemService = GetService<DuplicatedItemsService>();

			_horsesModel.newHorseObtained.Bind(NewHorseObtainedHandler);
			_horsesModel.stableUpdated.Bind(NewHorsePlacedHandler);

			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		private void NewHorseObtainedHandler(Horse horse)
		{
			UnityEngine.Debug.Log("ChangeHorseNameServices - NewHorseObtained - " + _duplicatedItemService.duplicatedItemCount + ".");

			// Stored before any waiting so that the deferred handlers below can retry with the
			// same horse; a second new horse that arrives before the popup opens replaces it.
			_newHorse = horse;

			if (_langModel.state == ModelState.DONE)
			{
				if (_duplicatedItemService.isWorking)
				{
					// The check keeps the handler bound only once, even if several horses arrive
					// while duplicates are still being removed.
					if (!_duplicatedItemService.allDuplicateItemsRemoved.HasCallback(DuplicatedItemRemovedHandler))
					{
						_duplicatedItemService.allDuplicateItemsRemoved.Bind(DuplicatedItemRemovedHandler);
					}
				}
				else
				{
					OpenPopup();
				}
			}
			else
			{
				_langModel.stateChanged.Bind(LangModelStateChangedHandler);
			}
		}

		private void DuplicatedItemRemovedHandler(int count)
		{
			// Unbound first so that a later allDuplicateItemsRemoved does not open the popup
			// again.
			_duplicatedItemService.allDuplicateItemsRemoved.Unbind(DuplicatedItemRemovedHandler);
			OpenPopup();
		}

		private void LangModelStateChangedHandler(ModelState modelState)
		{
			_langModel.stateChanged.Unbind(LangModelStateChangedHandler);

			if (modelState == ModelState.DONE && _newHorse != null)
			{
				// Re-enters NewHorseObtainedHandler, which now finds the language model DONE and
				// takes the popup path.
				NewHorseObtainedHandler(_newHorse);
			}
		}

		private void OpenPopup()
		{
			ChangeHorseNamePopupView popupView = (ChangeHorseNamePopupView) UIManager.PopupManager.instance.PushView((int)PopUpNames.CHANGE_HORSE_NAME);

			// Both buttons start disabled and the name starts empty; later edits of the field go
			// to NameInputFieldOnValueChanged.
			popupView.nameInputField.text = String.Empty;
			popupView.rideButton.interactable = false;
			popupView.customizeButton.interactable = false;
			popupView.rideSignal.Bind(OnRideButtonClickHandler);
			popupView.customizeSignal.Bind(OnCustomizeButtonClickHandler);
			popupView.nameInputChangedSignal.Bind(NameInputFieldOnValueChanged);
			popupView.cancelSignal.Bind (CancelSignalHandler);

			// When this popup is hidden, PopupHiddenHandler performs the state change.
			UIManager.PopupManager.instance.popupHidden.Bind(PopupHiddenHandler);
		}

		private void ManagePopupButtons(bool interactable)
		{
			_changeHorseNamePopupView = (ChangeHorseNamePopupView) UIManager.PopupManager.instance.GetView((int)PopUpNames.CHANGE_HORSE_NAME);

			_changeHorseNamePopupView.rideButton.interactable = interactable;
			_changeHorseNamePopupView.customizeButton.interactable = interactable;
		}

		private void OnRideButtonClickHandler(bool clicked)
		{
			_nextApplicationState = ApplicationState.IN_GAME;

			// Both buttons are disabled before the horse is handled, so neither can be pressed
			// again while the popup is still shown.
			ManagePopupButtons(false);
			ManageNewHorse(true);
		}

		private void OnCustomizeButtonClickHandler(bool clicked)
		{
			_nextApplicationState = ApplicationState.STORE;

			ManagePopupButtons(false);
			ManageNewHorse(false);
		}

		private void CancelSignalHandler(int popupId)
		{
			ManagePopupButtons(false);
			// Because this handler is unbound before PopView, the hide that follows dispatches no
			// state change, and a cancelled popup leaves the application state as it is.
			UIManager.PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
			UIManager.PopupManager.instance.PopView();
			_newHorse = null;
		}

		private void ManageNewHorse(bool forceCurrentHorseSwitch = false)
		{
			ChangeName();

			// A horse outside the paddock must be swapped in, and the popup then closes in
			// NewHorsePlacedHandler. A horse already in the paddock needs no swap, so the popup
			// closes here.
			if(!_newHorse.isInPaddock)
			{
				// L'utilisateur a maintenant 10 chevaux dans la prairie, on doit en switch un dans l'écurie
				SetNewHorseInPaddock(forceCurrentHorseSwitch);
			}
			else
			{
				// On ferme le popup si on ne passe pas par le switch de cheval
				if(forceCurrentHorseSwitch)
				{
					// Only the ride path makes the new horse the current one; customize leaves the
					// current horse as it is.
					Dispatcher.Dispatch(new MVCEvent<uint>(PlayerEvent.SWITCH_CURRENT_HORSE, _newHorse.id));
				}

				UIManager.PopupManager.instance.PopView();
				_newHorse = null;
			}
		}

		private void SetNewHorseInPaddock(bool forceCurrentHorseSwitch)
		{
			List<uint> horseIds = new List<uint>();
			// With a forced switch the current horse leaves the paddock; otherwise the weakest
			// horse that is not in training leaves, as chosen by GetLowestPaddockHorseId.
			uint horseToSwitchIdWith = 0;

			// On a besoin du cheval le plus faible
			if(forceCurrentHorseSwitch)
			{
				horseToSwitchIdWith = _horsesModel.currentHorseId;
			}
			else
			{
				horseToSwitchIdWith = GetLowestPaddockHorseId();
			}

			horseIds.Add(_newHorse.id);
			horseIds.Add(horseToSwitchIdWith);

			// Si on switch le cheval courant, on switch le cheval manuellement pour ne pas passer par l'objet de forchage de switch
			if(horseToSwitchIdWith == _horsesModel.currentHorseId)
			{
				// When the current horse is the one swapped out, the new horse's id is also passed
				// alongside the id pair [new, outgoing].
				Dispatcher.Dispatch(new StableEvent(StableEvent.SWITCH_STABLE_HORSES, horseIds, _newHorse.id));
			}
			else
			{
				Dispatcher.Dispatch(new StableEvent(StableEvent.SWITCH_STABLE_HORSES, horseIds));
			}
		}

		private void NewHorsePlacedHandler(bool updated)
		{
			// Any stable update while a horse is pending counts as that horse's placement: it is
			// made the paddock horse and the popup closes.
			if(_newHorse != null)
			{
				Dispatcher.Dispatch(new MVCEvent<uint>(PlayerEvent.SWITCH_PADDOCK_HORSE, _newHorse.id));

				// On enlève le popup
				UIManager.PopupManager.instance.PopView();

				//On efface _newHorse car aucun popup doit en avoir besoin et le nouveau cheval a déjà été placé dans l'écurie.
				_newHorse = null;
			}
		}

		private void ChangeName()
		{
			_changeHorseNamePopupView = (ChangeHorseNamePopupView) UIManager.PopupManager.instance.GetView((int)PopUpNames.CHANGE_HORSE_NAME);
			// Trim drops leading and trailing spaces, so "  Star " becomes "Star".
			string horseName = _changeHorseNamePopupView.nameInputField.text.Trim();
			Dispatcher.Dispatch(new HorseEvent(HorseEvent.SET_HORSE_NAME, _newHorse, horseName));
		}

		private uint GetLowestPaddockHorseId()
		{
			// -1 means that no candidate has been seen yet.
			int horseInGeneral = -1;
			uint horseIdToSwitchIdWith = 0;
			int horseInGeneralTemp = 0;

			List<Horse> paddockHorses = _horsesModel.GetPaddockHorses();
			for (int i = 0; i < paddockHorses.Count; i++)
			{
				Horse paddockHorse = paddockHorses[i];

				if (paddockHorse.isInTraining)
				continue;

				// Strength is the plain sum of jump, speed and stamina. For example, sums of 30,
				// 25 and 25 pick the first horse with 25, because only a strictly smaller sum
				// replaces the choice. If every paddock horse is in training, 0 is returned.
				horseInGeneralTemp = paddockHorse.jump + paddockHorse.speed + paddockHorse.stamina;

				if (horseInGeneral == -1 || horseInGeneralTemp < horseInGeneral)
				{
					horseInGeneral = horseInGeneralTemp;
					horseIdToSwitchIdWith = paddockHorse.id;
				}
			}

			return horseIdToSwitchIdWith;
		}

		private void CloseInformativePopup(int popupId)
		{
			UIManager.PopupManager.instance.PopView();
		}

		private void PopupHiddenHandler(int popupId)
		{
			// Hides of other popups are ignored, and the handler stays bound.
			if(popupId == (int)PopUpNames.CHANGE_HORSE_NAME)
			{
				UIManager.PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
				Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, _nextApplicationState));

				if(_nextApplicationState == ApplicationState.STORE)
				{
					// The store opens on the horse item tab with the coat sub-state.
					Dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_MAIN_STATE, InventoryUIMainState.HORSE_ITEM_TAB));
					Dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_SUB_STATE, InventoryUISubState.HORSE_COAT));
				}
			}
		}

		public override void Stop()
		{
		}

		public override void Update()
		{
		}

		public override void Destroy()
		{
			// Each unbind is guarded by HasCallback, because a handler may already have unbound
			// itself or, for stateChanged, may never have been bound.
			if(_langModel.stateChanged.HasCallback(LangModelStateChangedHandler))
			{
				_langModel.stateChanged.Unbind(LangModelStateChangedHandler);
			}

			if(_horsesModel.newHorseObtained.HasCallback(NewHorseObtainedHandler))
			{
				_horsesModel.newHorseObtained.Unbind(NewHorseObtainedHandler);
			}

			if(_horsesModel.stableUpdated.HasCallback(NewHorsePlacedHandler))
			{
				_horsesModel.stableUpdated.Unbind(NewHorsePlacedHandler);
			}
		}
	}
}
