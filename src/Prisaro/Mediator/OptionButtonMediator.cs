/*
 * Opens the options popup on any application focus change, without checking the focus value
 * itself. It only does so while the game runs in the in-game, photo camera or no-UI state, the
 * button is interactable and no share is in progress. Activate pushes the popup, fills it from the
 * application model and binds its signals. Validate and cancel pop the popup, and choosing a
 * language pops it and dispatches a language switch. The hide signal clears the visible flag that
 * keeps the popup from opening twice.
 */
using UnityEngine;

using Ownion.Mediator;
using OwnionLang.Model;

using Prisaro.Model;
using Prisaro.View;
using UnityEngine.UI;
using Ownion.Event;
using Prisaro.Event;
using OwnionLang.Event;
using OwnionLang.Type.Enum;
using UIManager;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
	public class OptionButtonMediator : AbstractMediator
	{
		private ApplicationModel	_applicationModel;
		private PlayerModel			_playerModel;
		private FacebookModel		_facebookModel;

		private bool				_popupVisible = false;

		public OptionButtonMediator()
		{
			
		}

		public override void Initialize ()
		{
			_applicationModel = GetModel <ApplicationModel >();
			_playerModel = WaitModel<PlayerModel>();
		}

		public override void ModelsReady()
		{
			// The sharing model is optional; without it, sharing never blocks the popup.
			if (ModelExists<FacebookModel>())
			{
				_facebookModel = GetModel<FacebookModel>();
			}

			_applicationModel.applicationFocusChanged.Bind (ApplicationFocusChangedHandler);
		}

		private void ApplicationFocusChangedHandler(bool focus)
		{
			if ( _popupVisible == false && _playerModel.environment.running)
			{
				if ((
					_applicationModel.applicationState == ApplicationState.IN_GAME
					|| _applicationModel.applicationState == ApplicationState.PHOTO_CAMERA
					|| _applicationModel.applicationState == ApplicationState.NO_UI
				))
				{
					var button = GetComponent<Button>();

					if(button.interactable == true
						&& (
							_facebookModel == null  || _facebookModel.isSharing == false
							)
						)
					{
						Activate();
					}
				}


			}
		}

		public void Activate()
		{
			if (!_popupVisible)
			{
				OptionPopup popup = UIManager.PopupManager.instance.PushView((int)PopUpNames.OPTIONS) as OptionPopup;

				popup.FillFromData(_applicationModel);

				// Bindings are guarded so a popup that already holds these handlers does not
				// receive them twice.
				if (!popup.validateSignal.HasCallback(CloseOptionsHandler))
				{
					popup.validateSignal.Bind(CloseOptionsHandler);
				}
				if (!popup.cancelSignal.HasCallback(CloseOptionsHandler))
				{
					popup.cancelSignal.Bind(CloseOptionsHandler);
				}
				if (!popup.hideSignal.HasCallback(OptionPopupHideHandler))
				{
					popup.hideSignal.Bind(OptionPopupHideHandler);
				}
				if (!popup.newLanguageSelected.HasCallback(NewLanguageSelectedHandler))
				{
					popup.newLanguageSelected.Bind(NewLanguageSelectedHandler);
				}
				_popupVisible = true;
			}
		}

		private void NewLanguageSelectedHandler(Language language)
		{
			UIManager.PopupManager.instance.PopView();
			Dispatcher.Dispatch(new LangEvent(LangEvent.SWITCH_LANG, null, language));
		}

		private void OptionPopupHideHandler(int a)
		{
			// Only the hide signal resets the flag, so closing by any path allows the popup to
			// reopen.
			_popupVisible = false;
		}

		private void CloseOptionsHandler(int a)
		{
			UIManager.PopupManager.instance.PopView();
		}
	}
}
