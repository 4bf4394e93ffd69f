namespace Prisaro.Asset
{
	/// <summary>
	/// The fog of a scene.
	/// </summary>
	public class FogParameters
	{
	}
}
