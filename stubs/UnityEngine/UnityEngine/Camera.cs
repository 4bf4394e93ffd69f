// Stand-in for the Unity engine (not Unity's code): the engine draws nothing here.

namespace UnityEngine
{
	public class Camera : Behaviour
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
					Camera camera = gameObject.activeInHierarchy ? gameObject.GetComponent<Camera>() : null;
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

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
