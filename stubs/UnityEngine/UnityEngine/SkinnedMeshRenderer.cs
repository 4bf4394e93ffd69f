// Stand-in for the Unity engine (not Unity's code): a renderer of a mesh bent by bones; the bones are kept.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform rootBone;
		public SkinQuality quality;
		public Transform[] bones;
	}
}
