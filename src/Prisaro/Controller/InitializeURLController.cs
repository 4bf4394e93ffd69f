/*
 * Fills two URL models from JSON. The not-bundled model is read straight from a Resources text
 * asset. The other model is read from a game-info asset that LoadAssetService loads once asset
 * bundles are downloaded. With no AssetBundleService, that second load runs at once; otherwise it
 * waits for the bundleDownloadDone signal, and Reset unbinds the handler if it is still bound.
 */
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializeURLController : AbstractController
	{
		private URLModel _urlModel;
		private URLNotBundledModel _urlNotBundledModel;
		private LoadAssetService _loadAssetService;
		private AssetBundleService _assetBundleService;
		
		public override void CreationComplete()
		{
			_urlModel = GetModel<URLModel>();
			_urlNotBundledModel = GetModel<URLNotBundledModel>();
			
			_loadAssetService = GetService<LoadAssetService>();
			

			_assetBundleService = GetService<AssetBundleService>();
		}

		public override void Execute()
		{
			TextAsset data = Resources.Load<TextAsset>(URLNotBundledModel.JSON_URL);

			JSON parsed = new JSON
			{
				serialized = data.text
			};
			
			_urlNotBundledModel.keyUrls = UrlParser.Parse(parsed);
			// The asset is unloaded only after UrlParser.Parse has read its text on the line
			// above.
			Resources.UnloadAsset(data);
			_urlNotBundledModel.state = ModelState.INITIALIZED;

			if (_assetBundleService != null)
			{
				_assetBundleService.bundleDownloadDone.Bind(BundleDownloadDoneHandler);
			}
			else
			{
				BundleDownloadDoneHandler(true);
			}
		}

		private void BundleDownloadDoneHandler(bool done)
		{
			// A false result leaves URLModel in its earlier state, so anything waiting on its
			// INITIALIZED state keeps waiting.
			if (done)
			{
				TextAsset data = _loadAssetService.LoadGameInfoTextAsset(URLModel.JSON_URL);
				JSON parsed = new JSON
				{
					serialized = data.text
				};
				_urlModel.keyUrls = UrlParser.Parse(parsed);
				// Releases the game-info asset through the service once its text has been parsed.
				_loadAssetService.DoneWith(URLModel.JSON_URL);
				_urlModel.state = ModelState.INITIALIZED;
			}
		}
		
		public override void Reset()
		{
			if (_assetBundleService != null && _assetBundleService.bundleDownloadDone.HasCallback(BundleDownloadDoneHandler))
			{
				_assetBundleService.bundleDownloadDone.Unbind(BundleDownloadDoneHandler);
			}
		}
	}
}
