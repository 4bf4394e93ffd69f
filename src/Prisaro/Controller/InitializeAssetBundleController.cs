using Ownion.Controller;
using Prisaro.Service;

namespace Prisaro.Controller
{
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
