using Ownion.Service;
using Prisaro.Type;
using Signal;

namespace Prisaro.Service
{
	public class MSDKSocialShareService : AbstractService
	{
		private Signal<ShareResponse> _stopSharing = new Signal<ShareResponse>();

		public Signal<ShareResponse> stopSharing
		{
			get { return _stopSharing; }
		}

		public override void Destroy()
		{
			_stopSharing.Dispose();
		}
	}
}
