// Stand-in for the game's server (not its code): a reward in a partner game that a quest of this game gives.
namespace GameServer
{
	/// <summary>
	/// The reward a quest gives in a partner game (a horse there): the translation of its name (file and key)
	/// and how many seconds its activation code lasts once given.
	/// </summary>
	public class CrossRewardData
	{
		public string nameFile = string.Empty;
		public string nameKey = string.Empty;
		public int duration;
	}
}
