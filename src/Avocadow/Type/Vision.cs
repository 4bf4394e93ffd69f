using Avocadow.Enum;

namespace Avocadow.Type
{
	public class Vision
	{
		private float _visionFieldOfView;
		private float _visionSphereRadius;
		private UpdateMethod _visionType;

		public float visionFieldOfView
		{
			get { return _visionFieldOfView; }
			set { _visionFieldOfView = value; }
		}

		public float visionSphereRadius
		{
			get { return _visionSphereRadius; }
			set { _visionSphereRadius = value; }
		}

		public UpdateMethod visionType
		{
			get { return _visionType; }
			set { _visionType = value; }
		}
	}
}
