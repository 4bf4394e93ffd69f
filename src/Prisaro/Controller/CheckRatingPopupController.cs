using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;
using UnityEngine;

namespace Prisaro.Controller
{
	public class CheckRatingPopupController : AbstractController
	{
		public static readonly string PREF_RATING_STARTS = "rating_popup_starts";
		public static readonly string PREF_RATING_ANSWERED = "rating_popup_answered";
		public static readonly int STARTS_BEFORE_ASKING = 3;

		private URLModel _urlModel;
		private StartingApplicationModel _startingApplicationModel;
		private RatingGamePopup _popup;

		public override void CreationComplete()
		{
			_urlModel = GetModel<URLModel>();
			_startingApplicationModel = GetModel<StartingApplicationModel>();
		}

		public override void Execute()
		{
			int starts = PlayerPrefs.GetInt(PREF_RATING_STARTS, 0) + 1;
			PlayerPrefs.SetInt(PREF_RATING_STARTS, starts);
			if (starts < STARTS_BEFORE_ASKING || PlayerPrefs.GetInt(PREF_RATING_ANSWERED, 0) != 0)
			{
				Next();
				return;
			}

			_popup = (RatingGamePopup)PopupManager.instance.PushView((int)PopUpNames.RATING_GAME);
			_popup.validateSignal.Bind(RateHandler);
			_popup.cancelSignal.Bind(LaterHandler);
			_popup.feedbackButton.onClick.AddListener(FeedbackHandler);
			_popup.blockPopupButton.onClick.AddListener(NeverHandler);
		}

		private void RateHandler(int popupId)
		{
			Application.OpenURL(_urlModel.keyUrls[(Application.platform == RuntimePlatform.IPhonePlayer ? URLKeyEnum.RATING_APPLE : URLKeyEnum.RATING_GOOGLE).ToString()]);
			Answer(true);
		}

		private void FeedbackHandler()
		{
			Application.OpenURL(_urlModel.keyUrls[URLKeyEnum.FEEDBACK.ToString()]);
			Answer(true);
		}

		private void NeverHandler()
		{
			Answer(true);
		}

		private void LaterHandler(int popupId)
		{
			Answer(false);
		}

		private void Answer(bool answered)
		{
			if (answered)
			{
				PlayerPrefs.SetInt(PREF_RATING_ANSWERED, 1);
			}
			PopupManager.instance.PopView();
			Next();
		}

		private void Next()
		{
			if (_startingApplicationModel.state != ModelState.READY)
			{
				Dispatcher.Dispatch(new MVCEvent(StartingApplicationEvent.DEQUEUE_START_EVENT));
			}
		}
	}
}
