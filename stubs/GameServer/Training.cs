// Stand-in for the game's server (not its code): a horse's training by a trainer.
namespace GameServer
{
	public class Training
	{
		public uint id;
		public uint horseId;
		public uint trainerId;
		public int type;
		public int skillpoints;
		public int start;
		public int duration;

		public int end
		{
			get { return start + duration; }
		}
	}
}
