using System;

namespace OwnionPerf.Type
{
	[Serializable]
	public class PerformanceParameters
	{
		public string[] deviceModels = new string[0];
		public bool avatarShadow = true;
		public bool environment = true;
		public bool godRays = true;
		public bool rocks = true;
	}
}
