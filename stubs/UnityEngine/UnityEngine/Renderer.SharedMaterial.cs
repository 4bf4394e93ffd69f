// Stand-in for the Unity engine (not Unity's code): a renderer's shared material, the one its material is here.
namespace UnityEngine
{
	public partial class Renderer
	{
		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}
	}
}
