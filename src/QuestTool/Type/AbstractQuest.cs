using QuestTool.Enum;
using Signal;

namespace QuestTool.Type
{
	/// <summary>
	/// A quest of the scenario engine: its id (uid) and its state; stateChanged tells each change of state.
	/// </summary>
	public abstract class AbstractQuest
	{
		private int _uid;
		private QuestState _state;
		private Signal<QuestState> _stateChanged = new Signal<QuestState>();

		public int uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		public QuestState state
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					_state = value;
					_stateChanged.Execute(value);
				}
			}
		}

		public Signal<QuestState> stateChanged
		{
			get { return _stateChanged; }
		}
	}
}
