namespace OwnionLang.Type.Enum
{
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
