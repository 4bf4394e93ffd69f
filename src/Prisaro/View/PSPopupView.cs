using OwnionLang.Model;
using Prisaro.Model;
using Prisaro.Type;
using QuestTool.Quest.PersonalityStamp;
using Signal;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class PSPopupView : NavigationPopup
	{
		public Button buyButton;

		private int _softCost;
		private readonly Signal<bool> _bought = new Signal<bool>();

		public Signal<bool> bought
		{
			get { return _bought; }
		}

		public void FillPSQuestPopup(PersonalityStampQuest stampQuest, Horse currentHorse, LangModel langModel, NavigationModel navigationModel)
		{
			FillPopup(navigationModel);
			UpdateText("Title", stampQuest.title);
			_softCost = stampQuest.softCost;
			UpdateText("Price", _softCost.ToString());
		}

		public void UpdateBuyButton(int softCurrency)
		{
			buyButton.interactable = softCurrency >= _softCost;
			buyButton.onClick.RemoveAllListeners();
			buyButton.onClick.AddListener(BuyClickHandler);
		}

		public override void Hide()
		{
			base.Hide();
			_bought.Dispose();
		}

		private void BuyClickHandler()
		{
			_bought.Execute(true);
		}
	}
}
