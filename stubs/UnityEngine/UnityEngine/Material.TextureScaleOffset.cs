// Stand-in for the Unity engine (not Unity's code): a texture's scale and offset in a material, kept.
namespace UnityEngine
{
	public partial class Material
	{
		private static readonly string SCALE = "_Scale";
		private static readonly string OFFSET = "_Offset";

		public void SetTextureScale(string name, Vector2 value)
		{
			_values[name + SCALE] = value;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			_values[name + OFFSET] = value;
		}
	}
}
