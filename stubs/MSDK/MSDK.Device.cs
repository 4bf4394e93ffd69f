// Stand-in for the maker's mobile SDK (not its code): the device, its registration and the guest sign-in.
// The device id is made once and kept for the life of the process, as the SDK keeps it on the device.
using System;
using System.Globalization;

public static partial class MSDK
{
	private static string _deviceId;

	public delegate void msdk_RegistrationCallback(msdk_Result result, msdk_UserInfo userInfo);

	public static string DeviceCountryCode()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}

	public static string DeviceId()
	{
		if (_deviceId == null)
		{
			_deviceId = Guid.NewGuid().ToString("N");
		}
		return _deviceId;
	}

	public static void Registration_Register(msdk_RegistrationCallback callback)
	{
		msdk_UserInfo guest = new msdk_UserInfo();
		guest.userId = DeviceId();
		callback(new msdk_Result(msdk_Status.MSDK_SUCCESS), guest);
	}
}
