// Stand-in for the game's server (not its code): an item pack of the game's database.
using System.Collections.Generic;

namespace GameServer
{
	public class ItemPackData
	{
		public Dictionary<uint, int> items = new Dictionary<uint, int>();
		public int softCurrency;
		public int hardCurrency;
		public uint horseId;
	}
}
