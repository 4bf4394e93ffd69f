// Stand-in for the game's server (not its code): a reward in a partner game that a quest of this game gives.
namespace GameServer
{
	public class CrossRewardData
	{
		public string nameFile = string.Empty;
		public string nameKey = string.Empty;
		public int duration;
	}
}
