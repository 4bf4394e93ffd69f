/*
 * Event shared by challenges and by main, side, stamp and contextual quests: a long list of static
 * ids names each message, and many constructors each fill a different subset of private fields
 * exposed through read-only properties. Fields a constructor does not touch keep their defaults,
 * such as startQuestId at -1 and mask at 16777215. Some properties are aliases: success reads the
 * same field as state, and score the same field as mask.
 */
using Ownion.Event;

using Assets.Source.Type.Enum;


using QuestTool.Enum;
using QuestTool.Type;

using UnityEngine;

namespace Prisaro.Event
{
	public class QuestEvent: MVCEvent
	{

		private MapEnum _map;

		private bool _state;

		/// <summary>
		/// Backs the quest property; the constructors call it challenge, and it is null when none
		/// was passed.
		/// </summary>
		private AbstractQuest _challenge;

		private QuestState _questState;

		private int _softCurrency;

		private int _hardCurrency;

		private int _itemRewardId;

		/// <summary>
		/// Default when no constructor sets it; the score and mask constructors both write here, so
		/// this one field backs both the mask and score properties.
		/// </summary>
		private int _mask = 16777215;

		private Vector3 _position = Vector3.zero;

		public int mask
		{
			get { return _mask; }
		}

		public Vector3 position
		{
			get { return _position; }
		}

		public bool state
		{
			get { return _state; }
		}


		public AbstractQuest quest
		{
			get { return _challenge; }
		}

		public QuestState questState
		{
			get { return _questState; }
		}

		/// <summary>
		/// Same backing field as state, so both always agree.
		/// </summary>
		public bool success
		{
			get { return _state; }
		}

		/// <summary>
		/// Reads _mask: after QuestEvent(id, challenge, 120, true), score and mask both return 120,
		/// and with no score given both return 16777215.
		/// </summary>
		public int score
		{
			get { return _mask;  }
		}

		public MapEnum map
		{
			get { return _map; }
		}

		/// <summary>
		/// -1 means no quest id was given; only the (eventId, questId) and (eventId, mapEnum,
		/// startQuestId) constructors change it.
		/// </summary>
		private int _startQuestId = -1;

		public int startQuestId
		{
			get { return _startQuestId; }
		}

		public int softCurrency
		{
			get { return _softCurrency; }
		}

		public int hardCurrency
		{
			get { return _hardCurrency; }
		}

		public int itemRewardId
		{
			get { return _itemRewardId; }
		}

		//Handle Challenges System

		public static readonly int SYNCHRONIZE_QUEST_DATA = EventIdProvider.GetNextId("SYNCHRONIZE_QUEST_DATA");

		public static readonly int INIT_CHALLENGE = EventIdProvider.GetNextId("QuestEvent.INIT_CHALLENGE");

		public static readonly int CHANGE_CHALLENGE = EventIdProvider.GetNextId("QuestEvent.CHANGE_CHALLENGE");

		public static readonly int START_CHALLENGE = EventIdProvider.GetNextId("QuestEvent.START_CHALLENGE");

		public static readonly int TERMINATE_CHALLENGE = EventIdProvider.GetNextId("QuestEvent.TERMINATE_CHALLENGE");

		public static readonly int CANCEL_CHALLENGE = EventIdProvider.GetNextId("QuestEvent.CANCEL_CHALLENGE");

		public static readonly int SKIP_COOKING_TIME = EventIdProvider.GetNextId("QuestEvent.SKIP_COOKING_TIME");

		//Handle Quests System

		public static readonly int INIT_QUESTS = EventIdProvider.GetNextId("QuestEvent.INIT_QUEST");

		public static readonly int PARSE_QUEST_DATA = EventIdProvider.GetNextId("QuestEvent.PARSE_QUEST_DATA");

		public static readonly int START_MAIN_QUEST = EventIdProvider.GetNextId("QuestEvent.START_STORY_QUEST");

		public static readonly int END_MAIN_QUEST = EventIdProvider.GetNextId("QuestEvent.END_STORY_QUEST");

		public static readonly int FAIL_MAIN_QUEST = EventIdProvider.GetNextId("QuestEvent.FAIL_MAIN_QUEST");

		public static readonly int UPDATE_QUEST_STEP_STATUS = EventIdProvider.GetNextId("QuestEvent.QUEST_OBJECTIVES_STATUS_CHANGED");

		public static readonly int CHANGE_STORY_QUEST_STATE = EventIdProvider.GetNextId("QuestEvent.CHANGE_STORY_QUEST_STATE");


		//Side quests
		public static readonly int SIDE_QUEST_START = EventIdProvider.GetNextId("QuestEvent.SIDE_QUEST_START");

		public static readonly int SIDE_QUEST_NEXT_STEP = EventIdProvider.GetNextId("QuestEvent.SIDE_QUEST_NEXT_STEP");

		public static readonly int	SIDE_QUEST_STEP_STATUS_CHANGED = EventIdProvider.GetNextId("QuestEvent.SIDE_QUEST_STATUS_CHANHGED");

		public static readonly int SIDE_QUEST_END = EventIdProvider.GetNextId("QuestEvent.SIDE_QUEST_END");

		//Stamp quests

		public static readonly int CHANGE_STAMP_QUEST = EventIdProvider.GetNextId("QuestEvent.CHANGE_STAMP_QUEST");

		public static readonly int START_STAMP_QUEST = EventIdProvider.GetNextId("QuestEvent.START_STAMP_QUEST");

		public static readonly int INIT_HIDDEN_COLLECTIBLES = EventIdProvider.GetNextId("QuestEvent.INIT_HIDDEN_COLLECTIBLES");

		public static readonly int INIT_STAMP_GATES = EventIdProvider.GetNextId("QuestEvent.INIT_STAMP_GATES");

		//Contextual quests

		public static readonly int END_CONTEXTUAL_QUEST = EventIdProvider.GetNextId("QuestEvent.END_CONTEXTUAL_QUEST");

		/// <summary>
		/// Id-only event; every payload property keeps its default.
		/// </summary>
		public QuestEvent(int eventId) : base(eventId)
		{

		}

		public QuestEvent(int eventId, MapEnum mapEnum)
			: base(eventId)
		{
			_map = mapEnum;
		}

		/// <summary>
		/// Stores the quest id in startQuestId; map stays at the enum's default value.
		/// </summary>
		public QuestEvent(int eventId, int questId) : base(eventId)
		{
			_startQuestId = questId;
		}

		public QuestEvent(int eventId, MapEnum mapEnum, int startQuestId)
			: base(eventId)
		{
			_map = mapEnum;
			_startQuestId = startQuestId;
		}

		/// <summary>
		/// Score goes into _mask, so it replaces the default mask value.
		/// </summary>
		public QuestEvent(int eventId, AbstractQuest challenge, int score, bool success)
		: base(eventId)
		{
			_challenge = challenge;
			_mask = score;
			_state = success;
		}

		/// <summary>
		/// Same as the four-argument form plus soft and hard currency amounts and a reward item id;
		/// with the shorter forms these three stay 0.
		/// </summary>
		public QuestEvent(int eventId, AbstractQuest challenge, int score, bool success, int softCurrency, int hardCurrency, int itemRewardId)
		: base(eventId)
		{
			_challenge = challenge;
			_mask = score;
			_state = success;
			_softCurrency = softCurrency;
			_hardCurrency = hardCurrency;
			_itemRewardId = itemRewardId;
		}

		public QuestEvent(int eventId, AbstractQuest challenge)
		: base(eventId)
		{
			_challenge = challenge;
		}

		/// <summary>
		/// Writes the same field as score, so the mask given here also shows through the score
		/// property.
		/// </summary>
		public QuestEvent(int eventId, AbstractQuest challenge, int mask)
		: base(eventId)
		{
			_challenge = challenge;
			_mask = mask;
		}

		/// <summary>
		/// Only sets the quest state; quest stays null.
		/// </summary>
		public QuestEvent(int eventId, QuestState questState)
			: base(eventId)
		{
			_questState = questState;
		}
	}
}
