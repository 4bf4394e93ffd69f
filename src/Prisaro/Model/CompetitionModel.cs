using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;

namespace Prisaro.Model
{
	/// <summary>
	/// The competitions of the game, by id, and the player's results in them.
	/// </summary>
	public class CompetitionModel : IModel
	{
		/// <summary>The competition of the tutorial, left out of the player's totals.</summary>
		public static readonly int COMPETITION_TUTORIAL_ID = 0;
		/// <summary>The competitions' data asset.</summary>
		public static readonly string COMPETITIONS_ASSET_NAME = "JSON/Competitions";

		private Dictionary<int, Competition> _competitions = new Dictionary<int, Competition>();

		public Dictionary<int, Competition> competitions
		{
			get { return _competitions; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
