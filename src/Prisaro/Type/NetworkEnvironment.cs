namespace Prisaro.Type
{
	public enum NetworkEnvironment
	{
		NONE = 0,
		DEVELOPMENT = 1713748177,
		PRODUCTION = 1469684680,
		STAGING = 1410720852,
		APPLE = 1977401450,
		BETA = -2001397056
	}
}
