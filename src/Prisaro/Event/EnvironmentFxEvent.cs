/*
 * Event for environment effects with one constructor per use: blending between two fog parameter
 * sets over a duration, pausing, or setting a target blend factor for a named layer effect. Fields
 * not set by the chosen constructor keep their defaults.
 */
using Ownion.Event;

using Prisaro.Asset;

namespace Prisaro.Event
{
	public class EnvironmentFxEvent : MVCEvent
	{
		public FogParameters fog0;
		public FogParameters fog1;
		public float blendingDuration;
		public bool isPaused;
		public string layerEffectName = string.Empty;
		/// <summary>
		/// Stays 0.5 unless the factor-and-layer constructor supplies another value.
		/// </summary>
		public float targetedBlendFactor = 0.5f;

		public static readonly int INITIALIZE = EventIdProvider.GetNextId("EnvironmentFxEvent.INITIALIZE");
		public static readonly int PAUSE = EventIdProvider.GetNextId("EnvironmentFxEvent.PAUSE");
		public static readonly int UPDATE_BLEND_FACTOR = EventIdProvider.GetNextId("EnvironmentFxEvent.UPDATE_BLEND_FACTOR");

		public EnvironmentFxEvent(int eventId, float targetedBlendFactor, string layerEffectName)
			: base(eventId)
		{
			this.layerEffectName = layerEffectName;
			this.targetedBlendFactor = targetedBlendFactor;
		}

		public EnvironmentFxEvent(int eventId, bool isPaused)
			: base(eventId)
		{
			this.isPaused = isPaused;
		}

		public EnvironmentFxEvent(int eventId, float blendingDuration, FogParameters fog0, FogParameters fog1)
			: base(eventId)
		{
			this.blendingDuration = blendingDuration;
			this.fog0 = fog0;
			this.fog1 = fog1;
		}
	}
}
