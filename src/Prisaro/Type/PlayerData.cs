namespace Prisaro.Type
{
	/// <summary>
	/// Another player, as a gift goes to them: their id, name and gender (the index of an item's thumbnail
	/// for them).
	/// </summary>
	public class PlayerData
	{
		public int playerId;
		public string name = string.Empty;
		public int gender;
	}
}
