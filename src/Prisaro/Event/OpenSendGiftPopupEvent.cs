/*
 * Asks to open the send-gift popup for a receiving player, optionally with a leaderboard id and a
 * preselected Item. Each of the three constructors adds one more of these values; when they are
 * not given, leaderboardId stays empty and preselectedItem stays null.
 */
using Ownion.Event;
using Prisaro.Type;

namespace Prisaro.Event
{
	public class OpenSendGiftPopupEvent : MVCEvent
	{
		private PlayerData _receiver;
		private Item _preselectedItem;
		private string _leaderboardId = string.Empty;

		public static readonly int OPEN_POPUP = EventIdProvider.GetNextId("OpenSendGiftPopupEvent.OPEN_POPUP");

		public PlayerData receiver
		{
			get
			{
				return _receiver;
			}
		}

		public string leaderboardId
		{
			get
			{
				return _leaderboardId;
			}
		}

		public Item preselectedItem
		{
			get
			{
				return _preselectedItem;
			}
		}

		public OpenSendGiftPopupEvent(int eventId, PlayerData receiver) : base(eventId)
		{
			_receiver = receiver;
		}

		public OpenSendGiftPopupEvent(int eventId, PlayerData receiver, string leaderboardId) : base(eventId)
		{
			_receiver = receiver;
			// Passing null here replaces the empty-string default with null.
			_leaderboardId = leaderboardId;
		}

		public OpenSendGiftPopupEvent(int eventId, PlayerData receiver, string leaderboardId, Item preselectedItem) : base(eventId)
		{
			_receiver = receiver;
			_leaderboardId = leaderboardId;
			_preselectedItem = preselectedItem;
		}
	}
}
