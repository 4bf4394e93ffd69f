using System.Collections.Generic;
using OwnionLang.Model;
using LangParticles = OwnionLang.Type.Enum.Language.LangParticles;

namespace Prisaro.Model
{
	/// <summary>
	/// The game's texts; LANGS are the languages the game has them in.
	/// </summary>
	public class PrisaroLangModel : LangModel
	{
		public static readonly List<LangParticles> LANGS = new List<LangParticles>()
		{
			LangParticles.EN_US,
			LangParticles.FR_FR
		};
	}
}
