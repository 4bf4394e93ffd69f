// Stand-in for the Unity engine (not Unity's code): the components a script needs beside it; AddComponent adds
// them first when missing.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly System.Type type;

		public RequireComponent(System.Type requiredComponent)
		{
			type = requiredComponent;
		}
	}
}
