// Stand-in for the Unity engine (not Unity's code): marks a field the editor saves; no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
