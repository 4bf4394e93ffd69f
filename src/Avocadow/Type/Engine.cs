namespace Avocadow.Type
{
	/// <summary>
	/// The settings of how an actor follows its agent in the scene.
	/// </summary>
	public class Engine
	{
	}
}
