using UnityEngine;

namespace Prisaro.Asset
{
	public class FogParameters
	{
		public bool enabled = true;
		public Color color = Color.white;
		public float density;
		public float startDistance;
		public float endDistance;

		public static FogParameters Blend(FogParameters from, FogParameters to, float factor)
		{
			FogParameters blended = new FogParameters();
			blended.enabled = factor < 0.5f ? from.enabled : to.enabled;
			blended.color = new Color(
				from.color.r + (to.color.r - from.color.r) * factor,
				from.color.g + (to.color.g - from.color.g) * factor,
				from.color.b + (to.color.b - from.color.b) * factor,
				from.color.a + (to.color.a - from.color.a) * factor);
			blended.density = from.density + (to.density - from.density) * factor;
			blended.startDistance = from.startDistance + (to.startDistance - from.startDistance) * factor;
			blended.endDistance = from.endDistance + (to.endDistance - from.endDistance) * factor;
			return blended;
		}

		public void Apply()
		{
			RenderSettings.fog = enabled;
			RenderSettings.fogColor = color;
			RenderSettings.fogDensity = density;
			RenderSettings.fogStartDistance = startDistance;
			RenderSettings.fogEndDistance = endDistance;
		}
	}
}
