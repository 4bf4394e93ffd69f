// Stand-in for the maker's mobile SDK (not its code): its analytics, which pass events on to the tracking
// services (Flurry ...). The stand-in accepts every parameter and event and drops them.
public static partial class MSDK
{
	public enum msdk_Service
	{
		MDSCORE_SERVICE_NONE = 0,
		MDSCORE_SERVICE_FLURRY = 1
	}

	public static void Analytics_AddEventParameter(string eventId, string key, string value)
	{
	}

	public static void Analytics_AddEventParameterInt(string eventId, string key, int value)
	{
	}

	public static void Analytics_AddEventParameterFloat(string eventId, string key, float value)
	{
	}

	public static void Analytics_SendEventOnService(string eventId, bool timed, msdk_Service service)
	{
	}
}
