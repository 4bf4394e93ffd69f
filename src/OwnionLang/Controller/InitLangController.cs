using Ownion.Controller;
using OwnionLang.Constants;
using OwnionLang.Event;
using OwnionLang.Model;
using OwnionLang.Type.Enum;
using UnityEngine;

namespace OwnionLang.Controller
{
	public class InitLangController : AbstractController
	{
		public override void Execute()
		{
			LangModel langModel = GetModel<LangModel>();
			if (langModel.GetLang() == null)
			{
				LangEvent langEvent = GetEvent<LangEvent>();
				Language storedLang = GetStoredLang();
				langModel.SetLang(langEvent.translatedFileRoot, storedLang != null ? storedLang : langEvent.language);
			}
		}

		private static Language GetStoredLang()
		{
			if (PlayerPrefs.HasKey(LangConstants.LANG_PREFERENCE_KEY))
			{
				string particles = PlayerPrefs.GetString(LangConstants.LANG_PREFERENCE_KEY);
				if (System.Enum.IsDefined(typeof(Language.LangParticles), particles))
				{
					return new Language((Language.LangParticles)System.Enum.Parse(typeof(Language.LangParticles), particles));
				}
			}
			return null;
		}
	}
}
