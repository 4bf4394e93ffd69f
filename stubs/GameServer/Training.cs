// Stand-in for the game's server (not its code): a horse's training by a trainer.
namespace GameServer
{
	/// <summary>
	/// A training: which horse, which trainer, which stat (0 jump, 1 speed, 2 stamina), the skill points it
	/// gives, when it started and how long it takes (seconds).
	/// </summary>
	public class Training
	{
		public uint id;
		public uint horseId;
		public uint trainerId;
		public int type;
		public int skillpoints;
		public int start;
		public int duration;
		public bool tutorial;

		public int end
		{
			get { return start + duration; }
		}
	}
}
