using Ownion.Context;

namespace Prisaro.Context.Extension
{
	public class RatingGameExtension : AbstractContextExtension
	{
		public RatingGameExtension() : base()
		{
		}
	}
}
