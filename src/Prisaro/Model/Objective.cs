namespace Prisaro.Model
{
	/// <summary>
	/// Where a quest guides the player.
	/// </summary>
	public class Objective
	{
	}
}
