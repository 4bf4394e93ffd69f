// Stand-in for the maker's mobile SDK (not its code): push notifications. No push ever comes, so the game's
// callback is never called.
public static partial class MSDK
{
	public delegate void msdk_NotificationCallback(string notification, int index);

	public static void Notification_RegisterCallback(msdk_NotificationCallback callback)
	{
	}
}
