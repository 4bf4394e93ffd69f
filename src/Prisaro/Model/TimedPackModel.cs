using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class TimedPackModel : AbstractStateModel
	{
		public static readonly string TIMED_PACK_ASSETBUNDLE_NAME = "JSON/Items/TimedPacks";

		public enum TimedPackOrigin
		{
			QUEST_END,
			START
		}

		private PlayerTimedPack _currentPlayerTimedPack;
		private TimedPackOrigin _currentTimedPackOrigin;
		private InventoryTransaction _currentInventoryTransaction;
		private Signal<bool> _purchased = new Signal<bool>();
		private Dictionary<uint, TimedPack> _timedPacks = new Dictionary<uint, TimedPack>();
		private List<PlayerTimedPack> _playerTimedPacks = new List<PlayerTimedPack>();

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

		public InventoryTransaction currentInventoryTransaction
		{
			get { return _currentInventoryTransaction; }
			set { _currentInventoryTransaction = value; }
		}

		public Signal<bool> purchased
		{
			get { return _purchased; }
		}

		public void InitializeTimedPack(List<TimedPack> timedPacks)
		{
			_timedPacks.Clear();
			for (int i = 0; i < timedPacks.Count; i++)
			{
				_timedPacks[timedPacks[i].id] = timedPacks[i];
			}
		}

		public TimedPack GetTimedPackById(uint timedPackId)
		{
			TimedPack timedPack;
			_timedPacks.TryGetValue(timedPackId, out timedPack);
			return timedPack;
		}

		public TimedPack GetTimedPackByQuest(int questId)
		{
			foreach (TimedPack timedPack in _timedPacks.Values)
			{
				if (timedPack.questId == questId)
				{
					return timedPack;
				}
			}
			return null;
		}

		public void AddPlayerTimedPack(uint timedPackId, int endDate)
		{
			PlayerTimedPack playerTimedPack = _playerTimedPacks.Find(p => p.timedPackId == timedPackId);
			if (playerTimedPack == null)
			{
				playerTimedPack = new PlayerTimedPack();
				playerTimedPack.timedPackId = timedPackId;
				_playerTimedPacks.Add(playerTimedPack);
			}
			playerTimedPack.serverEndDate = endDate;
		}

		public PlayerTimedPack PeekPlayerTimedPack()
		{
			return _playerTimedPacks.Count > 0 ? _playerTimedPacks[0] : null;
		}

		public void RemovePlayerTimedPackByTimedPackId(uint timedPackId)
		{
			_playerTimedPacks.RemoveAll(p => p.timedPackId == timedPackId);
			if (_currentPlayerTimedPack != null && _currentPlayerTimedPack.timedPackId == timedPackId)
			{
				_currentPlayerTimedPack = null;
			}
		}

		public void RemoveCurrentPlayerTimedPack()
		{
			if (_currentPlayerTimedPack != null)
			{
				RemovePlayerTimedPackByTimedPackId(_currentPlayerTimedPack.timedPackId);
			}
		}

		public override void Destroy()
		{
			base.Destroy();
			_purchased.Dispose();
		}
	}
}
