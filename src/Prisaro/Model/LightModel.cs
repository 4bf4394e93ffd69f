using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type.Enum;
using Signal;
using UnityEngine;

namespace Prisaro.Model
{
	public class LightModel : IModel
	{
		private Dictionary<UniqueLightId, List<Light>> _lights = new Dictionary<UniqueLightId, List<Light>>();
		private UniqueLightId _activeLightId = UniqueLightId.MAIN;
		private Signal<UniqueLightId> _activeLightIdChanged = new Signal<UniqueLightId>();

		public UniqueLightId activeLightId
		{
			get { return _activeLightId; }
		}

		public Signal<UniqueLightId> activeLightIdChanged
		{
			get { return _activeLightIdChanged; }
		}

		public List<Light> GetLights(UniqueLightId lightId)
		{
			List<Light> lights;
			return _lights.TryGetValue(lightId, out lights) ? lights : new List<Light>();
		}

		public void RegisterLights(UniqueLightId lightId, List<Light> lights)
		{
			List<Light> registered;
			if (!_lights.TryGetValue(lightId, out registered))
			{
				registered = new List<Light>();
				_lights[lightId] = registered;
			}
			foreach (Light light in lights)
			{
				if (!registered.Contains(light))
				{
					registered.Add(light);
				}
				light.enabled = lightId == _activeLightId;
			}
		}

		public void ActivateLights(UniqueLightId lightId)
		{
			_activeLightId = lightId;
			foreach (KeyValuePair<UniqueLightId, List<Light>> set in _lights)
			{
				foreach (Light light in set.Value)
				{
					light.enabled = set.Key == lightId;
				}
			}
			_activeLightIdChanged.Execute(lightId);
		}

		public void Reset()
		{
			_lights.Clear();
			_activeLightId = UniqueLightId.MAIN;
		}

		public void Destroy()
		{
			_lights.Clear();
			_activeLightIdChanged.Dispose();
		}
	}
}
