// Stand-in for the Unity engine (not Unity's code): a camera's target and aspect, kept; Render draws nothing.
namespace UnityEngine
{
	public partial class Camera
	{
		private float _aspect = 1f;
		private RenderTexture _targetTexture;

		public float aspect
		{
			get { return _aspect; }
			set { _aspect = value; }
		}

		public RenderTexture targetTexture
		{
			get { return _targetTexture; }
			set { _targetTexture = value; }
		}

		public void Render()
		{
		}
	}
}
