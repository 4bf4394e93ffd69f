using Ownion.Service;

namespace Prisaro.Service
{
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
