namespace Prisaro.Type
{
	public class PlayerTimedPack
	{
		public uint timedPackId;
		public int serverEndDate;
	}
}
