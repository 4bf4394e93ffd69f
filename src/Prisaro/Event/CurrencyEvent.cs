/*
 * Describes a soft and a hard currency amount and can also say where they came from: a SourceType
 * plus either an int source index or an InventoryTransaction. Which constructor is used decides
 * which source fields get filled. The rest keep their defaults: zero, the enum's default value, or
 * null.
 */
using Ownion.Event;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class CurrencyEvent : MVCEvent
	{
		private int _softValue;
		private int _hardValue;
		private SourceType _sourceType;
		private int _sourceIndex;

		private InventoryTransaction _transaction;

		public static int INIT_CURRENCY = EventIdProvider.GetNextId("CurrencyEvent.INIT_CURRENCY");
		public static int CHANGE = EventIdProvider.GetNextId("CurrencyEvent.CHANGE");
		public static int CHANGE_FROM_MSDK = EventIdProvider.GetNextId("CurrencyEvent.CHANGE_FROM_MSDK");

		/// <summary>
		/// Leaves transaction null.
		/// </summary>
		public CurrencyEvent(int eventId, int softValue, int hardValue, SourceType sourceType, int sourceIndex) : base(eventId)
		{
			_softValue = softValue;
			_hardValue = hardValue;
			_sourceType = sourceType;
			_sourceIndex = sourceIndex;
		}

		/// <summary>
		/// sourceIndex stays 0 here, so a reader cannot tell a missing index from index 0.
		/// </summary>
		public CurrencyEvent(int eventId, int softValue, int hardValue, SourceType sourceType, InventoryTransaction transaction) : base(eventId)
		{
			_softValue = softValue;
			_hardValue = hardValue;
			_sourceType = sourceType;
			_transaction = transaction;
		}

		/// <summary>
		/// Carries no source information: sourceType is the enum's default value and transaction is
		/// null.
		/// </summary>
		public CurrencyEvent(int eventId, int softValue, int hardValue) : base(eventId)
		{
			_softValue = softValue;
			_hardValue = hardValue;
		}

		public int softValue
		{
			get
			{
				return _softValue;
			}
		}

		public int hardValue
		{
			get
			{
				return _hardValue;
			}
		}

		public SourceType sourceType
		{
			get
			{
				return _sourceType;
			}
		}

		public int sourceIndex
		{
			get
			{
				return _sourceIndex;
			}
		}

		public InventoryTransaction transaction
		{
			get
			{
				return _transaction;
			}
		}
	}
}
