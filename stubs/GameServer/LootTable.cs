// Stand-in for the game's server (not its code): what a loot table of the client's shipped data gives.
namespace GameServer
{
	public class LootTable
	{
		public int softCurrency;
		public int hardCurrency;

		public LootTable(int softCurrency, int hardCurrency)
		{
			this.softCurrency = softCurrency;
			this.hardCurrency = hardCurrency;
		}
	}
}
