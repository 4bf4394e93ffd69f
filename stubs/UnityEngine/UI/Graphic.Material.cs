// Stand-in for the Unity engine (not Unity's code): the material a UI element is drawn with, kept.
namespace UnityEngine.UI
{
	public partial class Graphic
	{
		private Material _material;

		public virtual Material material
		{
			get { return _material; }
			set { _material = value; }
		}
	}
}
