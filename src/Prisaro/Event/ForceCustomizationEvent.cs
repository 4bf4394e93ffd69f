/*
 * Carries an owner, a list of Items and an int gender id under the FORCE_CUSTOMIZATION id. The
 * single constructor sets all three public fields.
 */
using Ownion.Event;
using Prisaro.Type.Customization;
using Prisaro.Type;
using System.Collections.Generic;

namespace Prisaro.Event
{
	public class ForceCustomizationEvent : MVCEvent
	{
		public CustomizationOwner owner;
		public List<Item> items;
		public int genderId;

		public static readonly int FORCE_CUSTOMIZATION = EventIdProvider.GetNextId("ForceCustomizationEvent.FORCE_CUSTOMIZATION");

		public ForceCustomizationEvent(int eventId, CustomizationOwner owner, List<Item> items, int genderId) : base(eventId)
		{
			this.owner = owner;
			this.items = items;
			this.genderId = genderId;
		}
	}
}
