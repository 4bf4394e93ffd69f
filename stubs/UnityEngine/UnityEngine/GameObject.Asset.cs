// Stand-in for the Unity engine (not Unity's code): a prefab loaded from the Resources folder is an asset, not a
// game object of the scene: it stays inactive and its instances are active. Instances get the values of the fields
// that Unity serializes (public ones, or marked SerializeField); the others keep their initial values.
using System;
using System.Reflection;

namespace UnityEngine
{
	public sealed partial class GameObject
	{
		internal bool asset;

		internal static bool IsSerialized(FieldInfo field)
		{
			if (field.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
		}
	}
}
