using System.Collections.Generic;
using OwnionLang.Model;
using LangParticles = OwnionLang.Type.Enum.Language.LangParticles;

namespace Prisaro.Model
{
	public class PrisaroLangModel : LangModel
	{
		public static readonly List<LangParticles> LANGS = new List<LangParticles>()
		{
			LangParticles.EN_US,
			LangParticles.FR_FR
		};
	}
}
