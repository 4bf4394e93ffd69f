// Stand-in for the maker's mobile SDK (not its code): its analytics, which pass events on to the tracking
// services (Flurry ...). The stand-in accepts every parameter and event and drops them.
public static partial class MSDK
{
	/// <summary>The tracking services an event can be sent on.</summary>
	public enum msdk_Service
	{
		MDSCORE_SERVICE_NONE = 0,
		MDSCORE_SERVICE_FLURRY = 1
	}

	/// <summary>Adds a text parameter to the event: dropped.</summary>
	public static void Analytics_AddEventParameter(string eventId, string key, string value)
	{
	}

	/// <summary>Adds a whole-number parameter to the event: dropped.</summary>
	public static void Analytics_AddEventParameterInt(string eventId, string key, int value)
	{
	}

	/// <summary>Adds a number parameter to the event: dropped.</summary>
	public static void Analytics_AddEventParameterFloat(string eventId, string key, float value)
	{
	}

	/// <summary>Sends the event with its parameters on the service: dropped.</summary>
	public static void Analytics_SendEventOnService(string eventId, bool timed, msdk_Service service)
	{
	}
}
