using UnityEngine;

namespace OwnionPerf.Type
{
	public class PerformanceParameterLibrary : ScriptableObject
	{
	}
}
