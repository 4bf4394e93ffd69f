// Stand-in for the Unity engine (not Unity's code): a new material, or a copy of another one's values.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Material
	{
		public Material()
		{
		}

		public Material(Material source)
		{
			_color = source._color;
			_values = new Dictionary<string, object>(source._values);
		}
	}
}
