using Avocadow.Type;

namespace Avocadow.AI.Core.Msa.Module
{
	public class BlackboardModule : AbstractModule
	{
		private Blackboard _data = new Blackboard();

		public Blackboard data
		{
			get { return _data; }
		}
	}
}
