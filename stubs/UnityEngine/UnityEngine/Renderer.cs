// Stand-in for the Unity engine (not Unity's code): the engine draws nothing here; the material is kept.
namespace UnityEngine
{
	public partial class Renderer : Component
	{
		private Material _material = new Material();

		public Material material
		{
			get { return _material; }
			set { _material = value; }
		}
	}
}
