using Ownion.Controller;
using Prisaro.Service;

namespace Prisaro.Controller
{
	/// <summary>
	/// Starts the asset bundles' loading: the service asks the server for the bundles and loads them in turn; its
	/// signals tell the download's progress and end (bundleDownloadDone, initialized).
	/// </summary>
	public class InitializeAssetBundleController : AbstractController
	{
		private AssetBundleService _assetBundleService;

		public override void CreationComplete()
		{
			_assetBundleService = GetService<AssetBundleService>();
		}

		public override void Execute()
		{
			_assetBundleService.Initialize();
		}
	}
}
