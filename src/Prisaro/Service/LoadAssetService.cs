using System.Collections.Generic;
using Assets.Source.Service;
using Avocadow.Collections;
using Json.Parser;
using Ownion.Service;
using Signal;
using UnityEngine;

namespace Prisaro.Service
{
	public class LoadAssetService : AbstractService
	{
		public static readonly string GAMEINFO_ASSETBUNDLE = "game_info";
		public static readonly string SCENARIES_JSON = "JSON/Quests/Scenaries";

		private Dictionary<string, Asset<Object>> _assets = new Dictionary<string, Asset<Object>>();

		#region ABSTRACTSERVICE_BEHAVIOUR
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		public override void Destroy()
		{
			foreach (Asset<Object> asset in _assets.Values)
			{
				Resources.UnloadAsset(asset.resource);
			}
			_assets.Clear();
		}
		#endregion ABSTRACTSERVICE_BEHAVIOUR

		public TextAsset LoadGameInfoTextAsset(string assetName)
		{
			return LoadTextAsset(GAMEINFO_ASSETBUNDLE, assetName);
		}

		public JSON LoadScenaries(int map)
		{
			JSON json = new JSON();
			json.serialized = LoadGameInfoTextAsset(SCENARIES_JSON + map).text;
			DoneWith(SCENARIES_JSON + map);
			return json;
		}

		public TextAsset LoadTextAsset(string assetBundleName, string assetName)
		{
			return Load<TextAsset>(assetBundleName, assetName);
		}

		public void LoadTextAssetCallback(string assetBundleName, string assetName, Signal<string> loaded)
		{
			Provider<TextAsset>.instance.Register(assetName, LoadTextAsset(assetBundleName, assetName));
			loaded.Execute(assetName);
		}

		public Sprite LoadSpriteAsset(string assetName)
		{
			return Load<Sprite>(string.Empty, assetName);
		}

		public Texture2D LoadTextureAsset(string assetBundleName, string assetName)
		{
			return Load<Texture2D>(assetBundleName, assetName);
		}

		public void LoadTextureAssetCallback(string assetBundleName, string assetName, Signal<string> loaded)
		{
			Provider<Texture2D>.instance.Register(assetName, Load<Texture2D>(assetBundleName, assetName));
			loaded.Execute(assetName);
		}

		public void LoadGameObjectAssetCallback(string assetBundleName, string assetName, Signal<string> loaded)
		{
			Provider<GameObject>.instance.Register(assetName, Load<GameObject>(assetBundleName, assetName));
			loaded.Execute(assetName);
		}

		public void DoneWith(string assetName)
		{
			Asset<Object> asset;
			if (_assets.TryGetValue(assetName, out asset))
			{
				--asset.count;
				if (asset.count <= 0)
				{
					_assets.Remove(assetName);
					Resources.UnloadAsset(asset.resource);
				}
			}
		}

		private T Load<T>(string assetBundleName, string assetName) where T : Object
		{
			Asset<Object> asset;
			if (!_assets.TryGetValue(assetName, out asset))
			{
				T resource = null;
				AssetBundle assetBundle = AssetBundleService.GetAssetBundle(assetBundleName);
				if (assetBundle != null)
				{
					resource = assetBundle.LoadAsset<T>(assetName);
				}
				if (resource == null)
				{
					resource = Resources.Load<T>(assetName);
				}
				if (resource == null)
				{
					return null;
				}
				asset = new Asset<Object>(resource);
				_assets[assetName] = asset;
			}
			++asset.count;
			return asset.resource as T;
		}
	}
}
