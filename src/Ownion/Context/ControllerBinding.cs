using System;
using System.Collections.Generic;
using Ownion.Event;
using UnityEngine.SceneManagement;

namespace Ownion.Context
{
	public class ControllerBinding
	{
		private readonly List<string> _scenes = new List<string>();
		private readonly List<bool> _additive = new List<bool>();
		private readonly List<Func<IEvent, bool>> _conditions = new List<Func<IEvent, bool>>();

		public ControllerBinding HookScene(string sceneName, bool additive, Func<IEvent, bool> condition = null)
		{
			_scenes.Add(sceneName);
			_additive.Add(additive);
			_conditions.Add(condition);
			return this;
		}

		internal void LoadHookedScenes(IEvent evt)
		{
			for (int i = 0; i < _scenes.Count; i++)
			{
				if ((_conditions[i] == null || _conditions[i](evt)) && !SceneManager.GetSceneByName(_scenes[i]).isLoaded)
				{
					SceneManager.LoadScene(_scenes[i], _additive[i] ? LoadSceneMode.Additive : LoadSceneMode.Single);
				}
			}
		}
	}
}
