using System.Collections.Generic;
using Assets.Source.Type;
using Ownion.Model;
using Prisaro.Interface;

namespace Prisaro.Model
{
	public class TrophyModel : IModel, IPlayerDataModel
	{
		public static readonly string TROPHY_JSON = "JSON/Player/Trophies";

		private List<Trophy> _trophies = new List<Trophy>();
		private int _trophyCurrency;

		public List<Trophy> trophies
		{
			get { return _trophies; }
		}

		public int trophyCurrency
		{
			get { return _trophyCurrency; }
			set { _trophyCurrency = value; }
		}

		public void ResetGameData()
		{
			_trophyCurrency = 0;
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
