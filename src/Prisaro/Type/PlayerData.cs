namespace Prisaro.Type
{
	/// <summary>
	/// Another player, as a gift goes to them.
	/// </summary>
	public class PlayerData
	{
	}
}
