using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Ownion.Mediator;
using Ownion.Event;

using UIManager;

using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;

using Prisaro.Asset;
using Prisaro.Type.Enum;
using Prisaro.Type;

using Prisaro.View;
using System;
using System.Text;

namespace Prisaro.Mediator
{
	[AddComponentMenu("Scripts/Prisaro/Mediator/GUI/ScratchTicketMediator")]
	public class ScratchTicketMediator : AbstractMediator
	{
		[SerializeField] private Color _goldenTicketTitleColor = Color.magenta;
		[SerializeField] private Color _goldenScratchableBackgroundColor = Color.magenta;
		[SerializeField] private Color _goldenRewardBackgroundColor = Color.magenta;
		[SerializeField] private Color _silverTicketTitleColor = Color.magenta;
		[SerializeField] private Color _silverScratchableBackgroundColor = Color.magenta;
		[SerializeField] private Color _silverRewardBackgroundColor = Color.magenta;

		[SerializeField] private ActivityTranslations _activityTranslations;
		[SerializeField] private BuyingConfirmationTranslations _buyingConfirmationTranslations;
		[SerializeField] private ScratchTicketTranslations _scratchTicketTranslations;

		[Space]
		[SerializeField] private ScratchTicketTilesMediator _scratchTicketTilesMediator;
		[SerializeField] private GameObject _firstStepRootGameObject;
		[SerializeField] private GameObject _secondStepRootGameObject;
		[SerializeField] private ScratchTicketTimerView _goldenTimerView;
		[SerializeField] private ScratchTicketTimerView _silverTimerView;
		[SerializeField] private Image _goldenTicketIcon;
		[SerializeField] private Image _silverTicketIcon;
		[SerializeField] private GameObject _purchaseGoldenTicketLoadingPrice;
		[SerializeField] private Button _purchaseGoldenTicketButton;
		[SerializeField] private Button _purchaseSilverTicketButton;
		[SerializeField] private Button _purchaseTutorialSilverTicketButton;
		[SerializeField] private GameObject _rewardRootGameObject;
		[SerializeField] private GameObject _rewardPrefab;
		[SerializeField] private Text _ticketTitleText;
		[SerializeField] private Image _ticketImageBackground;
		[SerializeField] private Image _ticketBackground;
		[SerializeField] private Image _rewardBackground;

		[Space]
		[SerializeField] private Sprite _goldenTicketIconEnabled;
		[SerializeField] private Sprite _goldenTicketBackground;

		[Space]
		[SerializeField] private Sprite _silverTicketIconEnabled;
		[SerializeField] private Sprite _silverTicketBackground;

		private bool _isGolden = true;

		private Text _purchaseGoldenTicketText;
		private Text _purchaseSilverTicketText;

		private MSDKPrimaryStoreService _MSDKPrimaryStoreService;

		private ApplicationModel _applicationModel;
		private OwnionLang.Model.LangModel _langModel;
		private ScratchTicketModel _scratchTicketModel;

		private bool _isActive;
		private bool _modelsAreReady;
		private bool _isGoldenInitialized;
		private bool _isSilverInitialized;
		private ScratchTicketTimerView _skippingView;

		public override void Initialize()
		{
#region Reference retrieving
			_purchaseGoldenTicketText = _purchaseGoldenTicketButton.GetComponentInChildren<Text>(true);
			_purchaseSilverTicketText = _purchaseSilverTicketButton.GetComponentInChildren<Text>(true);

			_MSDKPrimaryStoreService = GetService<MSDKPrimaryStoreService>();

			_langModel = GetModel<OwnionLang.Model.LangModel>();
			_applicationModel = GetModel<ApplicationModel>();
			_scratchTicketModel = WaitModel<ScratchTicketModel>();
#endregion

			InitializeScene();

			Dispatcher.Dispatch(new ScratchTicketEvent(ScratchTicketEvent.INITIALIZE));
			_MSDKPrimaryStoreService.released.Bind(TransactionReleasedHandler);
			_MSDKPrimaryStoreService.canceled.Bind(TransactionCanceledHandler);

			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			ApplicationStateChangedHandler(_applicationModel.applicationState);
		}

		private void InitializeScene()
		{
			_firstStepRootGameObject.SetActive(true);
			_secondStepRootGameObject.SetActive(false);

			_goldenTimerView.gameObject.SetActive(false);
			_silverTimerView.gameObject.SetActive(false);

			_purchaseGoldenTicketText.text = string.Empty;
			_purchaseSilverTicketText.text = string.Empty;

			EnableGoldenButton(true, false);
			EnableSilverButton(true, false);

			InitializeGoldenTicketPrice();
		}

		private void InitializeGoldenTicketPrice()
		{
			MSDKPrimaryStoreItem storeItem = MSDKPrimaryStoreService.GetPrimaryStoreItem(ScratchTicketModel.IAP_IDENTIFIER, false);

			if (storeItem != null)
			{
				_purchaseGoldenTicketText.text = storeItem.item.storePack.m_formattedPrice;

				_isGoldenInitialized = true;

				EnableGoldenButton(true, true);

				_purchaseGoldenTicketLoadingPrice.SetActive(false);
			}
		}

		public override void ModelsReady()
		{
			_modelsAreReady = true;

			_purchaseSilverTicketText.text = StringFormatter.FormatPrice(_scratchTicketModel.silverTicketSoftCurrencyPrice);

			_scratchTicketModel.purchased.Bind(OnScratchTickedPurchased);
			_scratchTicketModel.allScratched.Bind(OnScratchTicketAllScratched);
			_scratchTicketModel.timerSkipped.Bind(OnScratchTicketTimerSkipped);
			_scratchTicketModel.purchaseRefused.Bind(OnCancelled);

			_purchaseGoldenTicketButton.onClick.RemoveListener(OnGoldenTicketPurchased);
			_purchaseGoldenTicketButton.onClick.AddListener(OnGoldenTicketPurchased);

			if (!_goldenTimerView.timerSkipped.HasCallback(OnSkipTimer))
			{
				_goldenTimerView.timerSkipped.Bind(OnSkipTimer);
			}

			if (!_goldenTimerView.timerEnded.HasCallback(OnTimerEnded))
			{
				_goldenTimerView.timerEnded.Bind(OnTimerEnded);
			}

			_purchaseSilverTicketButton.onClick.RemoveListener(OnSilverTicketPurchased);
			_purchaseSilverTicketButton.onClick.AddListener(OnSilverTicketPurchased);

			_purchaseTutorialSilverTicketButton.onClick.RemoveListener(OnTutorial);
			_purchaseTutorialSilverTicketButton.onClick.AddListener(OnTutorial);

			if (!_silverTimerView.timerSkipped.HasCallback(OnSkipTimer))
			{
				_silverTimerView.timerSkipped.Bind(OnSkipTimer);
			}

			if (!_silverTimerView.timerEnded.HasCallback(OnTimerEnded))
			{
				_silverTimerView.timerEnded.Bind(OnTimerEnded);
			}

			LateInitialize ();
		}

		private void LateInitialize()
		{
			bool goldenTimerIsEnabled = _scratchTicketModel.timers[0] != -1;

			EnableGoldenTimer(goldenTimerIsEnabled);

			if (goldenTimerIsEnabled && !_goldenTimerView.isRunning)
			{
				_goldenTimerView.StartTimer(true, _scratchTicketModel.timerDuration, _scratchTicketModel.timers[0]);
			}

			bool silverTimerIsEnabled = _scratchTicketModel.timers[1] != -1;

			EnableSilverTimer(silverTimerIsEnabled);

			if (silverTimerIsEnabled && !_silverTimerView.isRunning) 
			{
				_silverTimerView.StartTimer(false, _scratchTicketModel.timerDuration, _scratchTicketModel.timers[1]);
			}

			EnableTimerButtons(true);
		}

		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			if (state == ApplicationState.SCRATCH_TICKET_FIRST_STEP)
			{
				Dispatcher.Dispatch(new CameraEvent(CameraEvent.ACTIVE_CAMERA, UniqueCameraId.SCRATCH_TICKET));

				_firstStepRootGameObject.SetActive(true);
				_secondStepRootGameObject.SetActive(false);

				if (_modelsAreReady)
				{
					LateInitialize();
				}

				_isActive = true;
			}
			else if (state == ApplicationState.SCRATCH_TICKET_SECOND_STEP)
			{
				_firstStepRootGameObject.SetActive(false);
				_secondStepRootGameObject.SetActive(true);
			}
			else if (_isActive && state != ApplicationState.SCRATCH_TICKET_FIRST_STEP && state != ApplicationState.SCRATCH_TICKET_SECOND_STEP)
			{
				_firstStepRootGameObject.SetActive(false);
				_secondStepRootGameObject.SetActive(false);

				_isActive = false;
			}
		}

		private void OnGoldenTicketPurchased()
		{
			_isGolden = true;

			EnableTimerButtons(false);
			EnableGoldenButton(true, false);
			EnableSilverButton(true, false);

			InitializeRewards(_isGolden);

			StartCoroutine(OpenNativeMarket());
		}

		private IEnumerator OpenNativeMarket()
		{
			yield return null;
			yield return null;

			bool result = _MSDKPrimaryStoreService.BuyItem(ScratchTicketModel.IAP_IDENTIFIER);

			if (!result)
			{
				OnCancelled(0);
			}
			else
			{
				yield return null;
			}
		}

		private void OnSilverTicketPurchased()
		{
			_isGolden = false;

			EnableTimerButtons(false);
			EnableGoldenButton(true, false);
			EnableSilverButton(true, false);

			string text_title = _langModel.GetText(
				_langModel.LoadFileFromName(
					_scratchTicketTranslations.PURCHASE_SCRATCHTICKET_CONFIRMATION_TITLE_TUPLE.file
				),
				_scratchTicketTranslations.PURCHASE_SCRATCHTICKET_CONFIRMATION_TITLE_TUPLE.key
			);

			string text_content = _langModel.GetText(
				_langModel.LoadFileFromName(
					_scratchTicketTranslations.PURCHASE_SCRATCHTICKET_CONFIRMATION_CONTENT_TUPLE.file
				), 
				_scratchTicketTranslations.PURCHASE_SCRATCHTICKET_CONFIRMATION_CONTENT_TUPLE.key
			);

			Dispatcher.Dispatch(new BuyingConfirmationEvent(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION, null, text_title, text_content, new Price(0, _scratchTicketModel.silverTicketSoftCurrencyPrice), OnValidated, OnCancelled));
		}

		private void OnValidated(int a)
		{
			InitializeRewards(_isGolden);

			Dispatcher.Dispatch(new ScratchTicketEvent(ScratchTicketEvent.PURCHASE, _isGolden, false, null));
		}

		private void OnTutorial()
		{
			EnableGoldenButton(true, false);
			EnableSilverButton(false, false);
			EnableTutorialButton(false, false);

			InitializeRewards(false);

			Dispatcher.Dispatch(new ScratchTicketEvent(ScratchTicketEvent.PURCHASE, false, true, null));
		}

		private void OnCancelled(int a)
		{
			EnableGoldenButton(true, true);
			EnableSilverButton(true, true);

			EnableTimerButtons(true);
		}

		private void TransactionCanceledHandler(bool canceled)
		{
			if (canceled)
			{
				OnCancelled(0);
			}
		}

		private void TransactionReleasedHandler(bool success)
		{
			if (!success)
			{
				OnCancelled(0);
			}
		}

		private void OnSkipTimer(ScratchTicketTimerView timerView)
		{
			_skippingView = timerView;

			StringBuilder text_title_stringBuilder = new StringBuilder();

			text_title_stringBuilder.Append(
				_langModel.GetText(
					_langModel.LoadFileFromName(
						_buyingConfirmationTranslations.BUYING_SKIP_TIMER_TITLE_TUPLE.file
					), 
					_buyingConfirmationTranslations.BUYING_SKIP_TIMER_TITLE_TUPLE.key)
			);

			text_title_stringBuilder = text_title_stringBuilder.Replace(
				ActivityTranslations.ACTIVITY_VAR, 
				_langModel.GetText(
					_langModel.LoadFileFromName(
						_activityTranslations.WINNING_SCROLL_TUPLE.file
					),
					_activityTranslations.WINNING_SCROLL_TUPLE.key)
			);

			EnablePurchaseButtons(false);

			Dispatcher.Dispatch(
				new BuyingConfirmationEvent(
						BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION,
						timerView.timer,
						text_title_stringBuilder.ToString(),
						_langModel.GetText(
							_langModel.LoadFileFromName(
								_buyingConfirmationTranslations.BUYING_SKIP_TIMER_CONTENT_TUPLE.file
							), 
							_buyingConfirmationTranslations.BUYING_SKIP_TIMER_CONTENT_TUPLE.key),
						OnSkipValidated,
						OnSkipCancelled
				)
			);
		}

		private void OnSkipValidated(int a)
		{
			_skippingView.ValidSkipTimer();

			Dispatcher.Dispatch(
				new ScratchTicketEvent(
					ScratchTicketEvent.SKIP,
					_skippingView == _goldenTimerView,
					false,
					null
				)
			);
		}

		private void OnSkipCancelled(int a)
		{
			_skippingView.CancelSkipTimer();
			EnablePurchaseButtons(true);
		}

		private void OnTimerEnded(bool goldenTicketTimerEnded)
		{
			if (goldenTicketTimerEnded)
			{
				EnableGoldenTimer(false);
			}
			else
			{
				EnableSilverTimer(false);
			}

			Dispatcher.Dispatch(new ScratchTicketEvent(ScratchTicketEvent.SKIP_TIMER_ENDED, goldenTicketTimerEnded, false, null));
		}

		private void InitializeRewards(bool goldenTicketWasBought)
		{
			int rewardListCount = Mathf.Min(ScratchTicketModel.REWARD_SYMBOLS_COMBINATIONS.Count, _scratchTicketModel.rewards.Count);

			ScratchTicketRewardView scratchTicketRewardView = null;

			Transform rewardTransform = null;

			for (int i = 0; i < ScratchTicketModel.REWARD_SYMBOLS_COMBINATIONS.Count; i++)
			{
				rewardTransform = _rewardRootGameObject.transform.GetChild(i);

				if (rewardTransform != null)
				{
					if (i < rewardListCount)
					{
						scratchTicketRewardView = rewardTransform.GetComponent<ScratchTicketRewardView>();

						if (scratchTicketRewardView != null)
						{
							scratchTicketRewardView.Initialize(
								goldenTicketWasBought, 
								ScratchTicketModel.REWARD_SYMBOLS_COMBINATIONS[i][0],
								ScratchTicketModel.REWARD_SYMBOLS_COMBINATIONS[i].Count, 
								_scratchTicketModel.rewards[i].hardCurrency, 
								_scratchTicketModel.rewards[i].softCurrency
							);
						}

						rewardTransform.gameObject.SetActive(true);
					}
					else
					{
						rewardTransform.gameObject.SetActive(false);
					}
				}
			}
		}

		private void EnableGoldenButton(bool active, bool interactable)
		{
			_purchaseGoldenTicketButton.interactable = interactable;

			bool goldenTimerIsEnabled = _scratchTicketModel.timers[0] != -1;

			if (_purchaseGoldenTicketButton.gameObject.activeSelf != active)
			{
				if (!active || !goldenTimerIsEnabled)
				{
					_purchaseGoldenTicketButton.gameObject.SetActive(active);
				}
			}
		}

		private void EnableGoldenTimer(bool enabled)
		{
			_goldenTimerView.gameObject.SetActive(enabled);

			_goldenTicketIcon.color = enabled ? InventoryUIModel.GRAY : Color.white;

			if (!enabled && !_isGoldenInitialized)
			{
				InitializeGoldenTicketPrice();
			}
			else
			{
				EnableGoldenButton(!enabled, !enabled);
			}
		}

		private void EnableSilverButton(bool active, bool interactable)
		{
			_purchaseSilverTicketButton.interactable = interactable;

			bool silverTimerIsEnabled = _scratchTicketModel.timers[1] != -1;

			if (_purchaseSilverTicketButton.gameObject.activeSelf != active)
			{
				if (!active || !silverTimerIsEnabled)
				{
					_purchaseSilverTicketButton.gameObject.SetActive(active);
				}
			}
		}

		private void EnableTutorialButton(bool active, bool interactable)
		{
			_purchaseTutorialSilverTicketButton.interactable = interactable;

			if (_purchaseTutorialSilverTicketButton.gameObject.activeSelf != active)
			{
				_purchaseTutorialSilverTicketButton.gameObject.SetActive(active);
			}

			_purchaseSilverTicketButton.gameObject.SetActive(!_purchaseTutorialSilverTicketButton.gameObject.activeSelf);
		}

		private void EnableSilverTimer(bool enabled)
		{
			_silverTimerView.gameObject.SetActive(enabled);

			_silverTicketIcon.color = enabled ? InventoryUIModel.GRAY : Color.white;

			EnableSilverButton(!enabled, !enabled);
		}

		private void OnScratchTickedPurchased(bool isGolden)
		{
			int rewardListIndex = -1;

			for (int i = 0; i < _scratchTicketModel.rewards.Count; i++)
			{
				if (
					(isGolden && _scratchTicketModel.rewards[i].hardCurrency == _scratchTicketModel.reward.hardCurrency)
					|| (!isGolden && _scratchTicketModel.rewards[i].softCurrency == _scratchTicketModel.reward.softCurrency)
				)
				{
					rewardListIndex = i;

					break;
				}
			}

			List<ScratchTicketSymbolType> symbols = new List<ScratchTicketSymbolType>(ScratchTicketModel.REWARD_SYMBOLS_COMBINATIONS[rewardListIndex]);

			float random_added_item = 3 - symbols.Count;

			for (int i = 0; i < random_added_item; i++)
			{
				symbols.Add((ScratchTicketSymbolType)(UnityEngine.Random.Range((int)ScratchTicketSymbolType.FEATHER, (int)ScratchTicketSymbolType.MAP)));
			}

			int index0;
			int index1;

			ScratchTicketSymbolType temp;

			for (int i = 0; i < 10; i++)
			{
				index0 = UnityEngine.Random.Range(0, 3);
				index1 = UnityEngine.Random.Range(0, 3);

				temp = symbols[index0];
				symbols[index0] = symbols[index1];
				symbols[index1] = temp;
			}

			_scratchTicketTilesMediator.InitializeTiles(isGolden, symbols);

			if (isGolden)
			{
				_ticketBackground.sprite = _goldenTicketBackground;

				_ticketTitleText.color = _goldenTicketTitleColor;
				_ticketImageBackground.color = _goldenScratchableBackgroundColor;
				_rewardBackground.color = _goldenRewardBackgroundColor;
			}
			else
			{
				_ticketBackground.sprite = _silverTicketBackground;

				_ticketTitleText.color = _silverTicketTitleColor;
				_ticketImageBackground.color = _silverScratchableBackgroundColor;
				_rewardBackground.color = _silverRewardBackgroundColor;
			}

			Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.SCRATCH_TICKET_SECOND_STEP));
		}

		private void OnScratchTicketAllScratched(bool a)
		{
			ScratchTicketInformativePopup view = (ScratchTicketInformativePopup)(PopupManager.instance.PushView(UIManager.Type.ViewId.SCRATCH_TICKET_CONGRATULATION));

			if (_scratchTicketModel.reward.hardCurrency != 0)
			{
				view.UpdateHardCurrencyText(_scratchTicketModel.reward.hardCurrency);
			}
			else
			{
				view.UpdateSoftCurrencyText(_scratchTicketModel.reward.softCurrency);
			}

			view.validateSignal.Bind(OnScratchTicketPopupValidated);
		}

		private void OnScratchTicketTimerSkipped(bool goldenTicketTimerSkipped)
		{
			EnablePurchaseButtons(true);

			if (goldenTicketTimerSkipped)
			{
				EnableGoldenTimer(false);
			}
			else
			{
				EnableSilverTimer(false);
			}
		}

		private void OnScratchTicketPopupValidated(int popUpId)
		{
			PopupManager.instance.PopView();

			Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.SCRATCH_TICKET_FIRST_STEP));
		}

		private void EnablePurchaseButtons(bool enable)
		{
			_purchaseGoldenTicketButton.interactable = enable;
			_purchaseSilverTicketButton.interactable = enable;
		}

		private void EnableTimerButtons(bool enable)
		{
			_goldenTimerView.skipButton.interactable = enable;
			_silverTimerView.skipButton.interactable = enable;
		}

		public override void Destroy()
		{
			_purchaseGoldenTicketButton.onClick.RemoveAllListeners();

			if (_goldenTimerView.timerSkipped.HasCallback(OnSkipTimer))
			{
				_goldenTimerView.timerSkipped.Unbind(OnSkipTimer);
			}

			if (_goldenTimerView.timerEnded.HasCallback(OnTimerEnded))
			{
				_goldenTimerView.timerEnded.Unbind(OnTimerEnded);
			}

			_purchaseSilverTicketButton.onClick.RemoveAllListeners();

			if (_silverTimerView.timerSkipped.HasCallback(OnSkipTimer))
			{
				_silverTimerView.timerSkipped.Unbind(OnSkipTimer);
			}

			if (_silverTimerView.timerEnded.HasCallback(OnTimerEnded))
			{
				_silverTimerView.timerEnded.Unbind(OnTimerEnded);
			}

			if (_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(ApplicationStateChangedHandler))
			{
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
			}

			if (_MSDKPrimaryStoreService != null)
			{
				_MSDKPrimaryStoreService.released.Unbind(TransactionReleasedHandler);
				_MSDKPrimaryStoreService.canceled.Unbind(TransactionCanceledHandler);
			}

			if(_scratchTicketModel != null)
			{
				if (_scratchTicketModel.purchased.HasCallback(OnScratchTickedPurchased))
				{
					_scratchTicketModel.purchased.Unbind(OnScratchTickedPurchased);
				}

				if (_scratchTicketModel.allScratched.HasCallback(OnScratchTicketAllScratched))
				{
					_scratchTicketModel.allScratched.Unbind(OnScratchTicketAllScratched);
				}

				if (_scratchTicketModel.timerSkipped.HasCallback(OnScratchTicketTimerSkipped))
				{
					_scratchTicketModel.timerSkipped.Unbind(OnScratchTicketTimerSkipped);
				}

				_scratchTicketModel.purchaseRefused.Unbind(OnCancelled);
			}
		}
	}
}
