using System;

namespace OwnionPerf.Type
{
	/// <summary>
	/// The render features a device can afford, and the devices they are for.
	/// </summary>
	[Serializable]
	public class PerformanceParameters
	{
		/// <summary>The device models these parameters are for (SystemInfo.deviceModel).</summary>
		public string[] deviceModels = new string[0];
		public bool avatarShadow = true;
		public bool environment = true;
		public bool godRays = true;
		public bool rocks = true;
	}
}
