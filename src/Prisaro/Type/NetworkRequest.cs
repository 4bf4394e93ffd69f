namespace Prisaro.Type
{
	/// <summary>
	/// A request to the game server and its answer.
	/// </summary>
	public class NetworkRequest
	{
	}
}
