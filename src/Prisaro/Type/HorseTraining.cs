namespace Prisaro.Type
{
	public class HorseTraining
	{
		public uint id;
		public uint horseId;
		public uint trainerId;
		public int trainingType;
		public int trainingStart;
		public int skillpoints;
		public int cost;
		public int duration;
		public bool tutorial;
		public bool notified;
	}
}
