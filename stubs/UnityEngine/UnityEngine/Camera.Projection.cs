// Stand-in for the Unity engine (not Unity's code): a camera's projection values, kept as set, and the main
// camera: the first enabled camera of an active game object (there are no tags here).
namespace UnityEngine
{
	public partial class Camera
	{
		private float _fieldOfView = 60f;
		private float _nearClipPlane = 0.3f;
		private float _farClipPlane = 1000f;

		public float fieldOfView
		{
			get { return _fieldOfView; }
			set { _fieldOfView = value; }
		}

		public float nearClipPlane
		{
			get { return _nearClipPlane; }
			set { _nearClipPlane = value; }
		}

		public float farClipPlane
		{
			get { return _farClipPlane; }
			set { _farClipPlane = value; }
		}

		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in GameObject.all)
				{
					Camera camera = gameObject.activeSelf ? gameObject.GetComponent<Camera>() : null;
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}
	}
}
