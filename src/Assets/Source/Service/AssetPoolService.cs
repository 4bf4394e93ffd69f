/*
 * Pools GameObject instances by Resources path so each prefab is loaded once and its instances are
 * reused. LoadGameObject caches the prefab in an Asset entry, then hands out a pooled instance or
 * makes a new one; DestroyAsset puts instances back into that path's pool, deactivated, or
 * destroys them. Destroy empties every pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;
using Ownion.Service;
using Prisaro.Service;

namespace Assets.Source.Service
{
	public class AssetPoolService: AbstractService
	{
		/**
         * Dictionnaire Clé Value avec en clé le path de l'asset et en valeur l'asset en question
         */
        Dictionary<string, Asset<GameObject>> _gameObjectsAssets = new Dictionary<string, Asset<GameObject>>();

		public AssetPoolService ()
		{
		}

		public override void Start()
		{
			// Update does no work, so the update mode is set to NEVER.
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		public GameObject LoadGameObject (string path) 
		{
			if (!_gameObjectsAssets.ContainsKey(path)) 
			{
				// The prefab is loaded from Resources only on the first request for a path; later
				// calls reuse the cached entry.
				_gameObjectsAssets[path] = new Asset<GameObject>(Resources.Load<GameObject>(path));
				_gameObjectsAssets[path].type = AssetType.PREFAB_ASSET;
			}

			if (_gameObjectsAssets[path].pool.Count > 0)
			{
				// Takes the most recently pooled instance, removing from the list's end so no
				// elements shift.
				GameObject instance = _gameObjectsAssets[path].pool[_gameObjectsAssets[path].pool.Count - 1];
				_gameObjectsAssets[path].pool.RemoveAt(_gameObjectsAssets[path].pool.Count - 1);
				instance.SetActive(true);
				return instance;
			}

			GameObject newInstance = UnityEngine.Object.Instantiate(_gameObjectsAssets[path].resource);
			newInstance.SetActive(true);
			// count grows only when a new instance is made, not when a pooled one is reused.
			_gameObjectsAssets[path].count++;
			return newInstance;
		}

		public void DestroyAsset(string path, GameObject gameObject, bool destroy = false) 
		{
			if (_gameObjectsAssets.ContainsKey(path)) 
			{
				// By default the object is deactivated and kept for reuse; a null object is
				// ignored.
				if (!destroy)
				{
					if(gameObject != null)
					{
						_gameObjectsAssets[path].pool.Add(gameObject);
						gameObject.SetActive(false);
					}
				}
				else
				{
					Debug.LogWarning("You are destroying " + gameObject + " from path " + path + " without using asset pool");
                	UnityEngine.Object.Destroy(gameObject);
                	gameObject = null;
				}
			}
			else
			{
                // A path never loaded here has no pool, so the object is destroyed outright.
                UnityEngine.Object.Destroy(gameObject);
                gameObject = null;
			}
		}

		public override void Stop()
		{
		}

		public override void Update()
		{
		}

		public override void Destroy()
		{
			// Only pooled instances are destroyed; instances still handed out are in no pool and
			// stay untouched.
			foreach(string path in _gameObjectsAssets.Keys)
			{
				Asset<GameObject> asset = _gameObjectsAssets[path];
				for(int i = 0; i < asset.pool.Count; i++)
				{
					UnityEngine.Object.Destroy(asset.pool[i]);
					asset.pool[i] = null;
				}
				asset.pool.Clear();
			}
		}
	}
}
