using Ownion.Service;
using Prisaro.Type;
using Signal;

namespace Prisaro.Service
{
	/// <summary>
	/// Sharing on the social networks through the maker's SDK: stopSharing tells the end of each sharing.
	/// </summary>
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
