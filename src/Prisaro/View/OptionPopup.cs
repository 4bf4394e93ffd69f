using System.Collections.Generic;
using OwnionLang.Type.Enum;
using Prisaro.Model;
using Signal;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class OptionPopup : StandardPopup
	{
		public List<Button> languageButtons = new List<Button>();

		private readonly Signal<Language> _newLanguageSelected = new Signal<Language>();
		private ApplicationModel _applicationModel;

		public Signal<Language> newLanguageSelected
		{
			get { return _newLanguageSelected; }
		}

		public override void Start()
		{
			base.Start();
			for (int i = 0; i < languageButtons.Count; i++)
			{
				Language language = new Language(PrisaroLangModel.LANGS[i]);
				languageButtons[i].onClick.AddListener(() => _newLanguageSelected.Execute(language));
			}
		}

		public void FillFromData(ApplicationModel applicationModel)
		{
			_applicationModel = applicationModel;
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
		}

		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			UIManager.PopupManager.instance.PopView();
		}

		public override void Hide()
		{
			base.Hide();
			if (_applicationModel != null)
			{
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
				_applicationModel = null;
			}
			_newLanguageSelected.Dispose();
		}
	}
}
