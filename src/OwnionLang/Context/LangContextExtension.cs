using Ownion.Context;
using Ownion.EventDispatcher;
using OwnionLang.Controller;
using OwnionLang.Event;
using OwnionLang.Model;
using OwnionLang.Type.Enum;
using LangParticles = OwnionLang.Type.Enum.Language.LangParticles;

namespace OwnionLang.Context
{
	public class LangContextExtension : AbstractContextExtension
	{
		private string _translatedFileRoot;
		private LangParticles _defaultLang;

		public LangContextExtension(string translatedFileRoot, LangParticles defaultLang)
		{
			_translatedFileRoot = translatedFileRoot;
			_defaultLang = defaultLang;
		}

		public override void BindExtensionModels()
		{
			BindModelAsSingleton<LangModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<InitLangController>(LangEvent.INIT_LANG);
			BindController<SwitchLangController>(LangEvent.SWITCH_LANG);
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			dispatcher.Dispatch(new LangEvent(LangEvent.INIT_LANG, _translatedFileRoot, new Language(_defaultLang)));
		}
	}
}
