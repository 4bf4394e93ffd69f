namespace OwnionLang.Type.Enum
{
	/// <summary>
	/// A language the texts are written in, named by its particles (language_COUNTRY): the folder of its
	/// translated files bears that name.
	/// </summary>
	public class Language
	{
		public enum LangParticles
		{
			EN_US,
			FR_FR,
			DE_DE,
			ES_ES,
			IT_IT,
			PT_BR,
			NL_NL,
			RU_RU,
			JA_JP,
			KO_KR,
			ZH_CN
		}

		private LangParticles _particles;

		public Language(LangParticles particles)
		{
			_particles = particles;
		}

		public LangParticles particles
		{
			get { return _particles; }
		}
	}
}
