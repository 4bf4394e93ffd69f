using Ownion.Service;

namespace Prisaro.Service
{
	/// <summary>
	/// The maker's mobile SDK as a service of the game: the SDK stand-in is ready as soon as the service starts.
	/// </summary>
	public class MSDKService : AbstractService
	{
		private bool _isInitialized;

		public bool isInitialized
		{
			get { return _isInitialized; }
		}

		public override void Start()
		{
			_isInitialized = true;
		}
	}
}
