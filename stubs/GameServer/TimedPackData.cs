// Stand-in for the game's server (not its code): a timed pack of the game's database.
namespace GameServer
{
	public class TimedPackData
	{
		public uint id;
		public int duration;
		public uint itemPackId;

		public TimedPackData(uint id, int duration, uint itemPackId)
		{
			this.id = id;
			this.duration = duration;
			this.itemPackId = itemPackId;
		}
	}
}
