using System;
using System.Collections.Generic;
using UnityEngine;

namespace OwnionPerf.Type
{
	/// <summary>
	/// The render parameters of the known devices, and those of any other device.
	/// </summary>
	public class PerformanceParameterLibrary : ScriptableObject
	{
		public PerformanceParameters defaultParameters = new PerformanceParameters();
		public List<PerformanceParameters> deviceParameters = new List<PerformanceParameters>();

		/// <summary>The parameters listing this device model, else the default ones.</summary>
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
