// Stand-in for the Unity engine (not Unity's code): a renderer switched on or off and its shared material; nothing drawn.
namespace UnityEngine
{
	public partial class Renderer
	{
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
