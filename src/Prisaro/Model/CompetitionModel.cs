using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;

namespace Prisaro.Model
{
	public class CompetitionModel : IModel
	{
		public static readonly int COMPETITION_TUTORIAL_ID = 0;
		public static readonly string COMPETITIONS_ASSET_NAME = "JSON/Competitions";

		private Dictionary<int, Competition> _competitions = new Dictionary<int, Competition>();
		private int _currentCompetitionId = -1;

		public Dictionary<int, Competition> competitions
		{
			get { return _competitions; }
		}

		public int currentCompetitionId
		{
			get { return _currentCompetitionId; }
			set { _currentCompetitionId = value; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
