/*
 * Carries texture-compositing parameters under one of three event ids. They are either horse
 * parameters (an owner id and a Renderer) or rider parameters (Renderers keyed by item
 * sub-category). Each constructor fills at most one of the two parameter fields and the other
 * stays null.
 */
using UnityEngine;
using System.Collections.Generic;
using Ownion.Event;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class CompositingEvent : MVCEvent
	{
		public CompositeHorseTextureEventParams compositeHorseTextureEventParams;
		public CompositeRiderTextureEventParams compositeRiderTextureEventParams;
		
		public static readonly int INIT_SHADERS = EventIdProvider.GetNextId("CompositingEvent.INIT_SHADERS");
		public static readonly int COMPOSITE_HORSE = EventIdProvider.GetNextId("CompositingEvent.COMPOSITE_HORSE");
		public static readonly int COMPOSITE_RIDER = EventIdProvider.GetNextId("CompositingEvent.COMPOSITE_RIDER");

		public class CompositeHorseTextureEventParams
		{
			public uint ownerId;

			public Renderer renderer;
		}

		public class CompositeRiderTextureEventParams
		{
			/// <summary>
			/// Created empty for each instance, so callers add entries to it. Calling Add with a
			/// key that is already present throws.
			/// </summary>
			public Dictionary<ItemSubCategoryType, Renderer> renderers = new Dictionary<ItemSubCategoryType, Renderer>();
		}

		/// <summary>
		/// Leaves both parameter fields null.
		/// </summary>
		public CompositingEvent(int eventId) : base(eventId)
		{		
		}

		public CompositingEvent(int eventId, CompositeHorseTextureEventParams parameters) : base(eventId)
		{
			compositeHorseTextureEventParams = parameters;
		}

		public CompositingEvent(int eventId, CompositeRiderTextureEventParams parameters) : base(eventId)
		{
			compositeRiderTextureEventParams = parameters;
		}
	}
}
