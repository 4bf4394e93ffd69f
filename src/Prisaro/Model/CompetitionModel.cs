using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The competitions of the game and the player's results in them.
	/// </summary>
	public class CompetitionModel : IModel
	{
		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
