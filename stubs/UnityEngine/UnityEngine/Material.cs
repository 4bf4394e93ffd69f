// Stand-in for the Unity engine (not Unity's code): a material's colour and shader values, kept; nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Material : Object
	{
		private Color _color = Color.white;
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		public void SetFloat(string name, float value)
		{
			_values[name] = value;
		}

		public void SetInt(string name, int value)
		{
			_values[name] = value;
		}

		public void SetVector(string name, Vector4 value)
		{
			_values[name] = value;
		}
	}
}
