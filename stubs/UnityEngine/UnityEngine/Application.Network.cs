// Stand-in for the Unity engine (not Unity's code): what the application knows of its network and platform.
using System;

namespace UnityEngine
{
	public static partial class Application
	{
		/// <summary>Always reachable through the local network: the game's server stand-in is on the loopback.</summary>
		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>The player of the operating system the program runs on.</summary>
		public static RuntimePlatform platform
		{
			get
			{
				switch (Environment.OSVersion.Platform)
				{
					case PlatformID.Win32NT:
						return RuntimePlatform.WindowsPlayer;
					case PlatformID.MacOSX:
						return RuntimePlatform.OSXPlayer;
					default:
						return RuntimePlatform.LinuxPlayer;
				}
			}
		}
	}
}
