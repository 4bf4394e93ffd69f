using OwnionLang.Type.Enum;
using Prisaro.Model;
using Signal;

namespace Prisaro.View
{
	public class OptionPopup : StandardPopup
	{
		private readonly Signal<Language> _newLanguageSelected = new Signal<Language>();
		private ApplicationModel _applicationModel;

		public Signal<Language> newLanguageSelected
		{
			get { return _newLanguageSelected; }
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
