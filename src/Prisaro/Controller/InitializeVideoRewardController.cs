/*
 * Runs VideoRewardedModel's reward-info setup through LoadAssetService once asset bundles are
 * ready. It runs at once when there is no AssetBundleService or the static isInitialized flag is
 * already set; otherwise it runs when the service's initialized signal fires.
 */
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class InitializeVideoRewardController : AbstractController
	{
		private VideoRewardedModel _videoRewardedModel;
		private LoadAssetService _loadAssetService;
		private AssetBundleService _assetBundleService;


		public override void CreationComplete()
		{
			_videoRewardedModel = GetModel<VideoRewardedModel>();

			_loadAssetService = GetService<LoadAssetService>();

			_assetBundleService = GetService<AssetBundleService>();
		}

		public override void Execute()
		{
			if (_assetBundleService == null)
			{
				AssetBundleInitializedHandler(true); // AssetBundleService Is optional 
			}
			else if (AssetBundleService.isInitialized)
			{
				AssetBundleInitializedHandler(true);
			}
			else if(!_assetBundleService.initialized.HasCallback(AssetBundleInitializedHandler))
			{
				_assetBundleService.initialized.Bind(AssetBundleInitializedHandler);
			}
		}
		
		private void AssetBundleInitializedHandler(bool a)
		{
			VideoRewardedModel.InitVideoRewardedInfo(_loadAssetService);
		}
		
		public override void Reset()
		{
		}

	}
}
