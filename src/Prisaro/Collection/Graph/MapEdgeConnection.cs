using QuestTool.Map;

namespace Prisaro.Collection.Graph
{
	public class MapEdgeConnection
	{
		private Access _exitAccess;
		private Access _entryAccess;

		public MapEdgeConnection(Access exitAccess, Access entryAccess)
		{
			_exitAccess = exitAccess;
			_entryAccess = entryAccess;
		}

		public Access exitAccess
		{
			get { return _exitAccess; }
		}

		public Access entryAccess
		{
			get { return _entryAccess; }
		}
	}
}
