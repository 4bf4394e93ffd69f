using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Model
{
	public class LightModel : IModel
	{
		private Dictionary<UniqueLightId, List<Light>> _lights = new Dictionary<UniqueLightId, List<Light>>();
		private UniqueLightId _activeLightId = UniqueLightId.MAIN;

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
		}

		public void Reset()
		{
			_lights.Clear();
			_activeLightId = UniqueLightId.MAIN;
		}

		public void Destroy()
		{
			_lights.Clear();
		}
	}
}
