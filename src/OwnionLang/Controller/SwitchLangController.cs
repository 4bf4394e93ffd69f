using Ownion.Controller;
using OwnionLang.Event;
using OwnionLang.Model;

namespace OwnionLang.Controller
{
	/// <summary>
	/// Switches the texts to the language of the event: the loaded files are read again in it.
	/// </summary>
	public class SwitchLangController : AbstractController
	{
		public override void Execute()
		{
			LangEvent langEvent = GetEvent<LangEvent>();
			LangModel langModel = GetModel<LangModel>();
			langModel.SetLang(langEvent.translatedFileRoot ?? langModel.translatedFileRoot, langEvent.language);
		}
	}
}
