// Stand-in for the Unity engine (not Unity's code): the engine draws nothing here; the material is kept.

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material _material = new Material();

		public Material material
		{
			get { return _material; }
			set { _material = value; }
		}

		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}
	}
}
