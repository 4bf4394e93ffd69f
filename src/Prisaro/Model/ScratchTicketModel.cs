using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Model
{
	public class ScratchTicketModel : IAwaitedModel
	{
		public static readonly string IAP_IDENTIFIER = "scratch_ticket";

		public static readonly List<List<ScratchTicketSymbolType>> REWARD_SYMBOLS_COMBINATIONS = new List<List<ScratchTicketSymbolType>>
		{
			new List<ScratchTicketSymbolType> { ScratchTicketSymbolType.SAPHIR_MASK, ScratchTicketSymbolType.SAPHIR_MASK, ScratchTicketSymbolType.SAPHIR_MASK },
			new List<ScratchTicketSymbolType> { ScratchTicketSymbolType.GOLD_MASK, ScratchTicketSymbolType.GOLD_MASK, ScratchTicketSymbolType.GOLD_MASK },
			new List<ScratchTicketSymbolType> { ScratchTicketSymbolType.WOOD_MASK, ScratchTicketSymbolType.WOOD_MASK, ScratchTicketSymbolType.WOOD_MASK },
			new List<ScratchTicketSymbolType> { ScratchTicketSymbolType.HORSE_SHOE, ScratchTicketSymbolType.HORSE_SHOE, ScratchTicketSymbolType.HORSE_SHOE }
		};

		private List<ScratchTicketReward> _rewards = new List<ScratchTicketReward>();
		private ScratchTicketReward _reward;
		private int _silverTicketSoftCurrencyPrice;
		private int _timerDuration;
		private int[] _timers = new int[] { -1, -1 };
		private bool _ready;
		private Signal<bool> _purchased = new Signal<bool>();
		private Signal<bool> _allScratched = new Signal<bool>();
		private Signal<bool> _timerSkipped = new Signal<bool>();
		private Signal<int> _purchaseRefused = new Signal<int>();

		public List<ScratchTicketReward> rewards
		{
			get { return _rewards; }
			set { _rewards = value; }
		}

		public ScratchTicketReward reward
		{
			get { return _reward; }
			set { _reward = value; }
		}

		public int silverTicketSoftCurrencyPrice
		{
			get { return _silverTicketSoftCurrencyPrice; }
			set { _silverTicketSoftCurrencyPrice = value; }
		}

		public int timerDuration
		{
			get { return _timerDuration; }
			set { _timerDuration = value; }
		}

		public int[] timers
		{
			get { return _timers; }
		}

		public bool ready
		{
			get { return _ready; }
			set { _ready = value; }
		}

		public Signal<bool> purchased
		{
			get { return _purchased; }
		}

		public Signal<bool> allScratched
		{
			get { return _allScratched; }
		}

		public Signal<bool> timerSkipped
		{
			get { return _timerSkipped; }
		}

		public Signal<int> purchaseRefused
		{
			get { return _purchaseRefused; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_purchased.Dispose();
			_allScratched.Dispose();
			_timerSkipped.Dispose();
			_purchaseRefused.Dispose();
		}
	}
}
