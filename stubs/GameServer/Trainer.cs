// Stand-in for the game's server (not its code): a trainer a player has.
namespace GameServer
{
	public class Trainer
	{
		public uint id;
		public int index;

		public Trainer(uint id, int index)
		{
			this.id = id;
			this.index = index;
		}
	}
}
