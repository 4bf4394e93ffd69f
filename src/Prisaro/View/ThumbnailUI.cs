using Prisaro.Service;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ThumbnailUI : MonoBehaviour
	{
		public Image image;

		private string _thumbnailName;
		private LoadAssetService _loadAssetService;

		public void Load(string thumbnailName, LoadAssetService loadAssetService)
		{
			Clean();
			_thumbnailName = thumbnailName;
			_loadAssetService = loadAssetService;
			image.sprite = loadAssetService.LoadSpriteAsset(thumbnailName);
		}

		public void Clean()
		{
			if (_loadAssetService != null && !string.IsNullOrEmpty(_thumbnailName))
			{
				_loadAssetService.DoneWith(_thumbnailName);
			}
			_thumbnailName = null;
			image.sprite = null;
		}
	}
}
