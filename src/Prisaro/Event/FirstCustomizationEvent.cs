/*
 * Defines event ids for the first-customization flow: ending, moving to the next step, skipping
 * the rider, and updating or forcing steps. Depending on the constructor, an event carries
 * nothing, one InventoryUISubState or a list of them, and any unused field keeps its default.
 */
using Ownion.Event;
using Prisaro.Type;
using System.Collections.Generic;

namespace Prisaro.Event
{
	public class FirstCustomizationEvent : MVCEvent
	{
		public InventoryUISubState subState;
		public List<InventoryUISubState> subStates;

		public static readonly int ENDED = EventIdProvider.GetNextId("FirstCustomizationEvent.ENDED");
		public static readonly int NEXT_STEP = EventIdProvider.GetNextId("FirstCustomizationEvent.NEXT_STEP");
		public static readonly int SKIP_RIDER = EventIdProvider.GetNextId("FirstCustomizationEvent.SKIP_RIDER");
		public static readonly int RIDER_SKIPPED = EventIdProvider.GetNextId("FirstCustomizationEvent.RIDER_SKIPPED");
		public static readonly int SKIP_CANCELLED = EventIdProvider.GetNextId("FirstCustomizationEvent.SKIP_RIDER_CANCELLED");
		public static readonly int UPDATE_HORSE_STEPS = EventIdProvider.GetNextId("FirstCustomizationEvent.UPDATE_HORSE_STEPS");
		public static readonly int UPDATE_RIDER_STEPS = EventIdProvider.GetNextId("FirstCustomizationEvent.UPDATE_RIDER_STEPS");
		public static readonly int FORCE_HORSE_NAME_STEP = EventIdProvider.GetNextId("FirstCustomizationEvent.FORCE_HORSE_NAME_STEP");
		public static readonly int FORCE_RIDER_NAME_STEP = EventIdProvider.GetNextId("FirstCustomizationEvent.FORCE_RIDER_NAME_STEP");

		/// <summary>
		/// Both subState and subStates keep their defaults, so subStates is null.
		/// </summary>
		public FirstCustomizationEvent(int eventId) : base(eventId)
		{ }

		/// <summary>
		/// subStates stays null with this constructor.
		/// </summary>
		public FirstCustomizationEvent(int eventId, InventoryUISubState subState) : base(eventId)
		{
			this.subState = subState;
		}

		/// <summary>
		/// Stores the caller's list reference, and subState keeps its default value.
		/// </summary>
		public FirstCustomizationEvent(int eventId, List<InventoryUISubState> subStates) : base(eventId)
		{
			this.subStates = subStates;
		}
	}
}
