namespace Prisaro.Context
{
	public class CompetitionContext : MainContext
	{
	}
}
