/*
 * Shows hidden-collectible progress for the map scene in MapModel.previewSceneId: a
 * collected/total count, a reward sprite and amount, and a countdown to the next reset. The panel
 * is refreshed only in MAP or VISIT_MAP, where one looping timer is created on first entry and
 * then resumed, and it is paused in other states. Each timer loop recomputes the time left, and
 * once that turns negative the panel is redrawn and the timer pauses.
 */
using System;
using Prisaro.Model;
using UnityEngine;
using UnityEngine.UI;
using UIManager;
using QuestTool.Scenaries;
using System.Collections.Generic;
using EconomicTool.Type;
using Ownion.Mediator;

namespace Prisaro.Mediator
{
	public class HiddenCollectibleInfoMediator : AbstractMediator
	{

		#region Private Fields

		private MapModel _mapModel;
		private HiddenCollectibleModel _hiddenCollectibleModel;
		private ApplicationModel _applicationModel;

		[SerializeField]
		private Text _timeLeftText;
		[SerializeField]
		private GameObject _timeLeftLabel;
		[SerializeField]
		private GameObject _nextInLabel;
		[SerializeField]
		private Text _collectCountCurrentText;
		[SerializeField]
		private Text _collectCountTotalText;
		private Ownion.Type.Timer _timer;

		[SerializeField]
		private GameObject _collectLayout;
		[SerializeField]
		private GameObject _collectLayoutComplete;
		[SerializeField]
		private Image _hiddenCollectibleImage;
		[SerializeField]
		private Image _rewardImage;
		[SerializeField]
		private Text _toEarnLabel;
		[SerializeField]
		private Text _rewardText;

		/// <summary>
		/// Prefixes for the count and reward text: a total of 7 shows as "/7", and a reward of 50
		/// shows as "x50".
		/// </summary>
		private readonly string SEPARATOR = "/";
		private readonly string PRENUMBER = "x";

		[SerializeField]
		private Sprite _softCurrencyPile;
		[SerializeField]
		private Sprite _hardCurrencyPile;

		[SerializeField]
		private Color _imageDisabledColor = Color.white;
		[SerializeField]
		private Color _textColor = Color.white;
		[SerializeField]
		private Color _textDisabledColor = Color.white;

		#endregion

		#region Public Methods

		public HiddenCollectibleInfoMediator()
		{
		}

		public override void Initialize()
		{
			_mapModel = GetModel<MapModel>();
			_applicationModel = GetModel<ApplicationModel>();
			_hiddenCollectibleModel = WaitModel<HiddenCollectibleModel>();
		}

		public override void ModelsReady()
		{
			// Calling the handler right after binding makes the panel match the current state even
			// when no change event follows.
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			ApplicationStateChangedHandler(_applicationModel.applicationState);
		}

		#endregion

		#region Private Methods

		private void ApplicationStateChangedHandler(ApplicationState state){
			if (state == ApplicationState.MAP || state == ApplicationState.VISIT_MAP) {
				// The timer is built once with arguments 60 and true; later map entries only
				// resume it.
				if (_timer == null) {
					_timer = new Ownion.Type.Timer (60, true);
					_timer.looped.Bind (TimerLoopedHandler);
					_timer.Start ();
				}
				_timer.Resume ();
				RefreshUI ();
			}
			else {
				if (_timer != null) {
					_timer.Pause ();
				}
			}
		}

		private void RefreshUI(){
			int collected = 0;
			int totalHiddenCollectible = 0;
			List<HiddenCollectible> entityList = _hiddenCollectibleModel.GetAllHiddenCollectible (_mapModel.previewSceneId);
			LootReward reward = _hiddenCollectibleModel.GetRewardForCollectAllHiddenCollectible (_mapModel.previewSceneId);
			// Sums collected items and possible positions over every entry, so entries with 2 of 3
			// and 1 of 4 collected give 3 and 7.
			for (int i = 0; i < entityList.Count; i++) {
				collected += entityList [i].numCollected;
				totalHiddenCollectible += entityList [i].positions.Count;
			}

			// Time left is the reset timestamp minus now plus 86400 seconds (24 hours). With reset
			// 1000 and now 50000 this gives 37400. With now 90000 it gives -2600, so the reset has
			// passed: the count shows 0 and 86400 is added, giving 83800.
			int timeLeftInSecond = _hiddenCollectibleModel.hiddenCollectibleResetTimeStamp - Timestamp.now + 86400;
			if (timeLeftInSecond < 0) {
				collected = 0;
				timeLeftInSecond += 86400;

			}
			_timeLeftText.text = UIManager.StringFormatter.GetHMFormatedTime (timeLeftInSecond);

			// An incomplete set shows the countdown label, the progress layout and normal colors.
			// A complete set shows the next-in label, the complete layout and the disabled colors.
			if (collected < totalHiddenCollectible) {
				_timeLeftLabel.gameObject.SetActive (true);
				_nextInLabel.gameObject.SetActive (false);
				_hiddenCollectibleImage.color = Color.white;
				_rewardImage.color = Color.white;
				_collectLayout.SetActive (true);
				_collectLayoutComplete.SetActive (false);
				_toEarnLabel.color = _textColor;
				_rewardText.color = _textColor;
				_collectCountCurrentText.text = collected.ToString ();
				_collectCountTotalText.text = SEPARATOR + totalHiddenCollectible;
			}
			else{
				_timeLeftLabel.gameObject.SetActive (false);
				_nextInLabel.gameObject.SetActive (true);
				_hiddenCollectibleImage.color = _imageDisabledColor;
				_rewardImage.color = _imageDisabledColor;
				_collectLayout.SetActive (false);
				_collectLayoutComplete.SetActive (true);
				_toEarnLabel.color = _textDisabledColor;
				_rewardText.color = _textDisabledColor;
			}

			//currency
			if (reward.softCurrency != 0) {
				_rewardImage.sprite = _softCurrencyPile;
				_rewardText.text = PRENUMBER + reward.softCurrency;
			} else if (reward.hardCurrency != 0) {
				_rewardImage.sprite = _hardCurrencyPile;
				_rewardText.text = PRENUMBER + reward.hardCurrency;
			}

		}


		private void TimerLoopedHandler(Ownion.Type.Timer a)
		{
			int timeLeftInSecond = _hiddenCollectibleModel.hiddenCollectibleResetTimeStamp - Timestamp.now + 86400;
			// On a negative value, RefreshUI shows the reset count of 0, and the timer stays
			// paused until the next MAP or VISIT_MAP state resumes it.
			if (timeLeftInSecond < 0) {
				RefreshUI ();
				_timer.Pause ();
			}
			else{
				_timeLeftText.text = UIManager.StringFormatter.GetHMFormatedTime (timeLeftInSecond);
			}
		}

		public override void Destroy()
		{
			// The unbind checks HasCallback first, and the timer is disposed only if a map state
			// created it.
			base.Destroy();

			//Unbindings should go here
			if (_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(ApplicationStateChangedHandler))
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);

			//Cleanup should go here
			if (_timer != null)
				_timer.Dispose ();
		}

		#endregion

	}

}
