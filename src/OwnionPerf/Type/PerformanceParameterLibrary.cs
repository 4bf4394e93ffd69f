using System;
using System.Collections.Generic;
using UnityEngine;

namespace OwnionPerf.Type
{
	public class PerformanceParameterLibrary : ScriptableObject
	{
		public PerformanceParameters defaultParameters = new PerformanceParameters();
		public List<PerformanceParameters> deviceParameters = new List<PerformanceParameters>();

		public PerformanceParameters GetParameters(string deviceModel)
		{
			foreach (PerformanceParameters parameters in deviceParameters)
			{
				if (Array.IndexOf(parameters.deviceModels, deviceModel) >= 0)
				{
					return parameters;
				}
			}
			return defaultParameters;
		}
	}
}
