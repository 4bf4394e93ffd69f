namespace Prisaro.Type
{
	/// <summary>
	/// A horse of the player: its stats (speed, jump, stamina), tier, personality stamps (one bit each in
	/// stampMask), confidence, the distance it has run, whether it is divine.
	/// </summary>
	public class Horse
	{
		/// <summary>Horses of other players to groom fully before the player's horse gains confidence.</summary>
		public static readonly int CONFIDENCE_GROOM_THRESHOLD = 3;

		public uint id;
		public int speed;
		public int jump;
		public int stamina;
		public int stampMask;
		public int tier;
		public int confidence;
		public float ranDistance;
		public bool isDivine;
	}
}
