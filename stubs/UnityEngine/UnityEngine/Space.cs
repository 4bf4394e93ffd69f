// Stand-in for the Unity engine (not Unity's code): a gap in the editor; no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute
	{
		public SpaceAttribute()
		{
		}
	}
}
