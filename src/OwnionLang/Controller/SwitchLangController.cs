using Ownion.Controller;
using OwnionLang.Event;
using OwnionLang.Model;

namespace OwnionLang.Controller
{
	public class SwitchLangController : AbstractController
	{
		public override void Execute()
		{
			LangEvent langEvent = GetEvent<LangEvent>();
			LangModel langModel = GetModel<LangModel>();
			langModel.SetLang(langEvent.translatedFileRoot != null ? langEvent.translatedFileRoot : langModel.translatedFileRoot, langEvent.language);
		}
	}
}
