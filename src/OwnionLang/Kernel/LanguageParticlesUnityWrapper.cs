using UnityEngine;
using LangParticles = OwnionLang.Type.Enum.Language.LangParticles;

namespace OwnionLang.Kernel
{
	public static class LanguageParticlesUnityWrapper
	{
		public static LangParticles GetLangParticle(SystemLanguage systemLanguage)
		{
			switch (systemLanguage)
			{
				case SystemLanguage.French:
					return LangParticles.FR_FR;
				case SystemLanguage.German:
					return LangParticles.DE_DE;
				case SystemLanguage.Spanish:
					return LangParticles.ES_ES;
				case SystemLanguage.Italian:
					return LangParticles.IT_IT;
				case SystemLanguage.Portuguese:
					return LangParticles.PT_BR;
				case SystemLanguage.Dutch:
					return LangParticles.NL_NL;
				case SystemLanguage.Russian:
					return LangParticles.RU_RU;
				case SystemLanguage.Japanese:
					return LangParticles.JA_JP;
				case SystemLanguage.Korean:
					return LangParticles.KO_KR;
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseSimplified:
					return LangParticles.ZH_CN;
				default:
					return LangParticles.EN_US;
			}
		}
	}
}
