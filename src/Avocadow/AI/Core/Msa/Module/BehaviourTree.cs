namespace Avocadow.AI.Core.Msa.Module
{
	public class BehaviourTree
	{
		private BehaviourNode _root;

		public BehaviourTree(BehaviourNode root)
		{
			_root = root;
		}

		public BehaviourNode root
		{
			get { return _root; }
		}
	}
}
