// Stand-in for the Unity engine (not Unity's code): the operating system the game runs on.
using System;

namespace UnityEngine
{
	public static partial class SystemInfo
	{
		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}
	}
}
