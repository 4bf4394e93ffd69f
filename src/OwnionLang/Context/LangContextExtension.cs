using Ownion.Context;
using Ownion.EventDispatcher;
using OwnionLang.Controller;
using OwnionLang.Event;
using OwnionLang.Kernel;
using OwnionLang.Model;
using OwnionLang.Type.Enum;
using UnityEngine;
using LangParticles = OwnionLang.Type.Enum.Language.LangParticles;

namespace OwnionLang.Context
{
	/// <summary>
	/// Plugs the languages into a context: the LangModel (kept from one context to the next), the controllers
	/// that set and switch its language, and at start the language event with the folder of the translated files
	/// and the default language.
	/// </summary>
	public class LangContextExtension : AbstractContextExtension
	{
		private string _translatedFileRoot;
		private LangParticles _defaultLang;

		public LangContextExtension(string translatedFileRoot, LangParticles defaultLang)
		{
			_translatedFileRoot = translatedFileRoot;
			_defaultLang = defaultLang;
		}

		/// <summary>The device's language.</summary>
		public static LangParticles GetDefaultLang()
		{
			return LanguageParticlesUnityWrapper.GetLangParticle(Application.systemLanguage);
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
