namespace Prisaro.Type
{
	/// <summary>
	/// A horse of the player.
	/// </summary>
	public class Horse
	{
	}
}
