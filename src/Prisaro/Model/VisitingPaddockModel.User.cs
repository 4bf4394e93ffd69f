using Prisaro.Interface;

namespace Prisaro.Model
{
	public partial class VisitingPaddockModel : IUserModel
	{
		private int _playerId;
		private string _playerName = string.Empty;

		public int playerId
		{
			get { return _playerId; }
			set { _playerId = value; }
		}

		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}

		public string GetPlayerName()
		{
			return _playerName;
		}
	}
}
