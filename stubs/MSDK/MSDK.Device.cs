// Stand-in for the maker's mobile SDK (not its code): the device, its registration and the guest sign-in.
// The device id is made once and kept for the life of the process, as the SDK keeps it on the device.
using System;
using System.Globalization;

public static partial class MSDK
{
	private static string _deviceId;

	/// <summary>Called when the device registration ends, with the guest user on success.</summary>
	public delegate void msdk_RegistrationCallback(msdk_Result result, msdk_UserInfo userInfo);

	/// <summary>The country the device is set to, as a two-letter code.</summary>
	public static string DeviceCountryCode()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}

	/// <summary>This device's id: made on the first call, the same on every later call.</summary>
	public static string DeviceId()
	{
		if (_deviceId == null)
		{
			_deviceId = Guid.NewGuid().ToString("N");
		}
		return _deviceId;
	}

	/// <summary>
	/// Registers the device and signs it in as a guest (no social network): the callback is called at once,
	/// with success and a user whose id is the device id.
	/// </summary>
	public static void Registration_Register(msdk_RegistrationCallback callback)
	{
		msdk_UserInfo guest = new msdk_UserInfo();
		guest.userId = DeviceId();
		callback(new msdk_Result(msdk_Status.MSDK_SUCCESS), guest);
	}
}
