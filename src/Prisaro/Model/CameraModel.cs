using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The cameras of the scene: activeCameraId is the one that films.
	/// </summary>
	public class CameraModel : IModel
	{
		private uint _activeCameraId;

		public uint activeCameraId
		{
			get { return _activeCameraId; }
			set { _activeCameraId = value; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
