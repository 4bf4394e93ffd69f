using System.Collections.Generic;
using Signal;

namespace Avocadow.AI.Core.Msa.Module
{
	public class BehaviourModule : AbstractModule
	{
		private List<BehaviourTree> _trees;
		private Signal<BehaviourTree> _behaviourRemoved = new Signal<BehaviourTree>();

		public BehaviourModule(BehaviourTree[] trees)
		{
			_trees = new List<BehaviourTree>(trees);
		}

		public Signal<BehaviourTree> behaviourRemoved
		{
			get { return _behaviourRemoved; }
		}

		public void AddBehaviourTree(BehaviourTree tree)
		{
			_trees.Add(tree);
		}

		public void RemoveBehaviourTree(BehaviourTree tree)
		{
			if (_trees.Remove(tree))
			{
				tree.root.ClearData(Owner);
				_behaviourRemoved.Execute(tree);
			}
		}

		public override void Update(Environment environment, float deltaTime)
		{
			foreach (BehaviourTree tree in _trees.ToArray())
			{
				tree.root.Run(Owner, environment, deltaTime);
			}
		}
	}
}
