using System;

namespace OwnionPerf.Type
{
	[Serializable]
	public class PerformanceParameters
	{
		public string[] deviceModels = new string[0];
	}
}
