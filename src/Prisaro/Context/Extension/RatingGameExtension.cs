using Ownion.Context;

namespace Prisaro.Context.Extension
{
	/// <summary>
	/// Plugs the asking for a rating of the game into a context. The game has no rating controller, model or
	/// service to plug yet (only the rating popup's view and its events).
	/// </summary>
	public class RatingGameExtension : AbstractContextExtension
	{
		public RatingGameExtension() : base()
		{
		}
	}
}
