// Stand-in for the game's server (not its code): a player's horse.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A horse: its name, the gear it wears, its skill points (jump, speed, stamina), its tier, its personality
	/// stamps (a mask), its confidence, whether it is in the paddock (else in the stable).
	/// </summary>
	public class Horse
	{
		public uint id;
		public string name = string.Empty;
		public List<uint> items = new List<uint>();
		public int[] skillpoints = new int[3];
		public int tier;
		public int stampMask;
		public int confidence;
		public bool inPaddock = true;

		public Horse(uint id)
		{
			this.id = id;
		}
	}
}
