// Stand-in for the game's server (not its code): a player's horse.
using System.Collections.Generic;

namespace GameServer
{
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
