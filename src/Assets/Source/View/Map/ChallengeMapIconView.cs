using Prisaro.Model;

namespace Assets.Source.View.Map
{
	public class ChallengeMapIconView : MapIconView
	{
		private AbstractChallenge _challenge;

		public AbstractChallenge challenge
		{
			get { return _challenge; }
		}

		public void SetData(AbstractChallenge challenge)
		{
			_challenge = challenge;
		}
	}
}
