// Stand-in for the game's server (not its code): an asset bundle the client loads.
using System.Collections.Generic;

namespace GameServer
{
	public class AssetBundleData
	{
		public string url;
		public uint version;
		public uint crc;
		public List<string> dependencies = new List<string>();
	}
}
