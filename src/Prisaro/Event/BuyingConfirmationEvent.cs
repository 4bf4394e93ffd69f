/*
 * Carries what a purchase confirmation needs: a title, content text, a price and two callbacks
 * that take an int, plus either a store item or a timer. The constructors that take a store item
 * copy the price they are given, while the ones that take a timer work the price out from that
 * timer. All fields are public, so handlers read them directly and can change them after
 * construction.
 */
using Ownion.Event;
using Ownion.Type;
using System;

namespace Prisaro.Event
{
	public class BuyingConfirmationEvent : MVCEvent
	{
		public static int ASK_BUYING_CONFIRMATION = EventIdProvider.GetNextId("BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION");

		public Timer timer;
		public Prisaro.Type.StoreItem storeItem;
		public Prisaro.Type.Price price;
		public Action<int> onValidated;
		public Action<int> onCancelled;
		public string title = string.Empty;
		public string content = string.Empty;
		/// <summary>
		/// Stays -1 unless the constructor that takes a slotId is used.
		/// </summary>
		public int slotId = -1;

		public BuyingConfirmationEvent(int eventId, Prisaro.Type.StoreItem storeItem, string title,
			string content, Prisaro.Type.Price price, Action<int> onValidated, Action<int> onCancelled) : base(eventId)
		{
			this.storeItem = storeItem;
			this.title = title;
			this.content = content;
			this.price = price;
			this.onValidated = onValidated;
			this.onCancelled = onCancelled;
		}

		public BuyingConfirmationEvent(int eventId, Timer timer, string title,
			string content, Action<int> onValidated, Action<int> onCancelled) : base(eventId)
		{
			this.timer = timer;
			this.title = title;
			this.content = content;
			this.onValidated = onValidated;
			this.onCancelled = onCancelled;
			// The difference is cast to int before SkipTimer.GetPrice converts it, and any
			// fractional part is dropped toward zero. A null timer throws a NullReferenceException
			// here.
			int price = (int)(timer.time - timer.totalTime);
			this.price = new Prisaro.Type.Price(SkipTimer.GetPrice(price), 0);
		}

		/// <summary>
		/// Behaves like the timer constructor above, with onCancelled left null.
		/// </summary>
		public BuyingConfirmationEvent(int eventId, Timer timer, string title,
			string content, Action<int> onValidated) : this(eventId, timer, title, content, onValidated, null)
		{
		}

		public BuyingConfirmationEvent(int eventId, Prisaro.Type.StoreItem storeItem, string title,
			string content, Prisaro.Type.Price price, int slotId, Action<int> onValidated, Action<int> onCancelled) : base(eventId)
		{
			this.storeItem = storeItem;
			this.title = title;
			this.content = content;
			this.price = price;
			this.slotId = slotId;
			this.onValidated = onValidated;
			this.onCancelled = onCancelled;
		}
	}
}
