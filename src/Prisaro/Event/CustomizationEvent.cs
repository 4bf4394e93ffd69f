/*
 * Describes a customization for a CustomizationOwner, given either as one item id or as a list of
 * Items, together with a force flag. All fields are public and writable.
 */
using Ownion.Event;
using Prisaro.Type.Customization;
using Prisaro.Type;
using System.Collections.Generic;

namespace Prisaro.Event
{
	public class CustomizationEvent : MVCEvent
	{
		public CustomizationOwner owner;
		public uint itemId;
		public bool force;
		/// <summary>
		/// Starts as an empty list, but the list-taking constructor replaces it with the caller's
		/// list, which may be null.
		/// </summary>
		public List<Item> items = new List<Item>();

		public static readonly int CUSTOMIZE_ITEM = EventIdProvider.GetNextId("CustomizationEvent.CUSTOMIZE_ITEM");
		public static readonly int ITEM_CUSTOMIZED = EventIdProvider.GetNextId("CustomizationEvent.ITEM_CUSTOMIZED");
		public static readonly int START_CUSTOMIZATION = EventIdProvider.GetNextId("CustomizationEvent.START_CUSTOMIZATION");
		public static readonly int START_BUYABLE_HORSE_CUSTOMIZATION = EventIdProvider.GetNextId("CustomizationEvent.START_CUSTOMIZATION");
		public static readonly int UNCUSTOMIZE_ITEM = EventIdProvider.GetNextId("CustomizationEvent.UNCUSTOMIZE_ITEM");

		/// <summary>
		/// force stays false and items stays empty.
		/// </summary>
		public CustomizationEvent(int eventId, CustomizationOwner owner, uint itemId) : base(eventId)
		{
			this.owner = owner;
			this.itemId = itemId;
		}

		public CustomizationEvent(int eventId, CustomizationOwner owner, uint itemId, bool force) : base(eventId)
		{
			this.owner = owner;
			this.itemId = itemId;
			this.force = force;
		}

		/// <summary>
		/// itemId stays 0 on this path.
		/// </summary>
		public CustomizationEvent(int eventId, CustomizationOwner owner, List<Item> items, bool force) : base(eventId)
		{
			this.owner = owner;
			this.items = items;
			this.force = force;
		}
	}
}
