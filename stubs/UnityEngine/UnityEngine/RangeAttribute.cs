// Stand-in for the Unity engine (not Unity's code): the inspector's range of a number field.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
