// Stand-in for the Unity engine (not Unity's code): asset bundles through a web request. A bundle already in the
// Caching stand-in is there at once; otherwise it is downloaded over HTTP like any request (the CRC is not
// checked) and, once in, kept in the cache. The bundle got holds no asset (see AssetBundle).
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class WWW
	{
		private bool _isBundle;
		private int _bundleVersion;
		private AssetBundle _assetBundle;

		private WWW(string url, int version)
		{
			_url = url;
			_isBundle = true;
			_bundleVersion = version;
			_isDone = true;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			if (Caching.IsVersionCached(url, version))
			{
				return new WWW(url, version);
			}
			WWW www = new WWW(url, null, new Dictionary<string, string>());
			www._isBundle = true;
			www._bundleVersion = version;
			return www;
		}

		public float progress
		{
			get { return _isDone ? 1f : 0f; }
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (_assetBundle == null && _isBundle && _isDone && error == null)
				{
					Caching.Add(_url, _bundleVersion);
					_assetBundle = new AssetBundle(_url.Substring(_url.LastIndexOf('/') + 1));
				}
				return _assetBundle;
			}
		}
	}
}
