using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The timed packs offered to the player.
	/// </summary>
	public class TimedPackModel : IModel
	{
		/// <summary>What made a timed pack appear.</summary>
		public enum TimedPackOrigin
		{
			QUEST_END
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
