using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The timed packs offered to the player.
	/// </summary>
	public class TimedPackModel : IModel
	{
		/// <summary>What made a timed pack appear.</summary>
		public enum TimedPackOrigin
		{
			QUEST_END
		}

		private PlayerTimedPack _currentPlayerTimedPack;
		private TimedPackOrigin _currentTimedPackOrigin;
		private InventoryTransaction _currentInventoryTransaction;
		private Signal<bool> _purchased = new Signal<bool>();

		/// <summary>The timed pack offered now.</summary>
		public PlayerTimedPack currentPlayerTimedPack
		{
			get { return _currentPlayerTimedPack; }
			set { _currentPlayerTimedPack = value; }
		}

		public TimedPackOrigin currentTimedPackOrigin
		{
			get { return _currentTimedPackOrigin; }
			set { _currentTimedPackOrigin = value; }
		}

		/// <summary>The store's purchase of the pack offered now.</summary>
		public InventoryTransaction currentInventoryTransaction
		{
			get { return _currentInventoryTransaction; }
			set { _currentInventoryTransaction = value; }
		}

		/// <summary>The pack offered now was bought.</summary>
		public Signal<bool> purchased
		{
			get { return _purchased; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_purchased.Dispose();
		}
	}
}
