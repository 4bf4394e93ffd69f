namespace Prisaro.Type
{
	/// <summary>
	/// A trainer training a horse's stat (a HorseStatEnum) by some skill points: started at trainingStart (unix
	/// seconds), lasting duration seconds, for cost soft currency (none in the tutorial); notified once its end
	/// was told.
	/// </summary>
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
