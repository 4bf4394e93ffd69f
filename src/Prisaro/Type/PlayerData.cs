namespace Prisaro.Type
{
	public class PlayerData
	{
		public int playerId;
		public string name = string.Empty;
		public int gender;
	}
}
