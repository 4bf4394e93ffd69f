using Assets.Source.Type.Enum.Quest;

namespace QuestTool.Type
{
	public class QuestGiver
	{
		private NPCEnum _npc;
		private NPCStateEnum _state;
		private NPCEnum _endNpc;

		public QuestGiver(NPCEnum npc, NPCStateEnum state)
		{
			_npc = npc;
			_state = state;
			_endNpc = npc;
		}

		public NPCEnum npc
		{
			get { return _npc; }
		}

		public NPCStateEnum state
		{
			get { return _state; }
		}

		public NPCEnum endNpc
		{
			get { return _endNpc; }
			set { _endNpc = value; }
		}
	}
}
