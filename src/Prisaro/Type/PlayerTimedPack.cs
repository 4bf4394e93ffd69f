namespace Prisaro.Type
{
	/// <summary>
	/// A timed pack offered to the player: the pack's id and the Unix time the offer ends on the server.
	/// </summary>
	public class PlayerTimedPack
	{
		public uint timedPackId;
		public int serverEndDate;
	}
}
