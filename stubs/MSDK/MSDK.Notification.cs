// Stand-in for the maker's mobile SDK (not its code): push notifications. No push ever comes, so the game's
// callback is never called.
public static partial class MSDK
{
	/// <summary>Called when the game was opened from a push notification: its text and index.</summary>
	public delegate void msdk_NotificationCallback(string notification, int index);

	/// <summary>Registers the callback for the push notifications; none comes.</summary>
	public static void Notification_RegisterCallback(msdk_NotificationCallback callback)
	{
	}
}
