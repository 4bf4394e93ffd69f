namespace EconomicTool.Type
{
	public class LootReward
	{
		public int softCurrency;
		public int hardCurrency;
	}
}
