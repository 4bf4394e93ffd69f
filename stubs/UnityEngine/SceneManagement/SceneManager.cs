// Stand-in for the Unity engine (not Unity's code): scenes are not written, so a load completes at the next
// frame with an empty scene. A single load first destroys every root object but the loaded assets; then
// sceneLoaded is raised, where the host (the example, a test) puts the scene's context.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		private static readonly List<KeyValuePair<string, LoadSceneMode>> _pending = new List<KeyValuePair<string, LoadSceneMode>>();
		private static readonly List<string> _loaded = new List<string>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex.ToString(), LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			_pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
		}

		public static Scene GetActiveScene()
		{
			return new Scene(_loaded.Count > 0 ? _loaded[0] : string.Empty);
		}

		public static Scene GetSceneByName(string name)
		{
			return new Scene(name);
		}

		internal static bool IsLoaded(string name)
		{
			return _loaded.Contains(name);
		}

		internal static void CompletePending()
		{
			List<KeyValuePair<string, LoadSceneMode>> loads = new List<KeyValuePair<string, LoadSceneMode>>(_pending);
			_pending.Clear();
			foreach (KeyValuePair<string, LoadSceneMode> load in loads)
			{
				if (load.Value == LoadSceneMode.Single)
				{
					foreach (GameObject go in GameObject.all.ToArray())
					{
						if (go.transform.parent == null && !go.asset)
						{
							Object.DestroyNow(go);
						}
					}
					_loaded.Clear();
				}
				_loaded.Add(load.Key);
				if (sceneLoaded != null)
				{
					sceneLoaded(new Scene(load.Key), load.Value);
				}
			}
		}
	}
}
