/*
 * Event that names a light by its UniqueLightId, under the ACTIVATE_LIGHTS and REGISTER_LIGHTS
 * ids.
 */
using System.Collections.Generic;

using Ownion.Event;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Event
{
	public class LightEvent : MVCEvent
	{
		public UniqueLightId lightId;

		/// <summary>
		/// Stays null with the two-argument constructor; only the three-argument one fills it.
		/// </summary>
		public List<Light> lights;
		public static readonly int ACTIVATE_LIGHTS = EventIdProvider.GetNextId("LightEvent.ACTIVATE_LIGHTS");
		public static readonly int REGISTER_LIGHTS = EventIdProvider.GetNextId("LightEvent.REGISTER_LIGHTS");

		public LightEvent(int eventId, UniqueLightId lightId)
			: base(eventId)
		{
			this.lightId = lightId;
		}

		public LightEvent(int eventId, UniqueLightId lightId, List<Light> lights)
		: base(eventId)
		{
			this.lightId = lightId;
			this.lights = lights;
		}
	}
}
