using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Signal;

namespace Avocadow.AI.Core.Msa.Module
{
	public class ReactiveModule : AbstractModule
	{
		private List<AbstractReactiveBehaviour> _behaviours = new List<AbstractReactiveBehaviour>();
		private Signal<AbstractReactiveBehaviour> _behaviourRemoved = new Signal<AbstractReactiveBehaviour>();

		public List<AbstractReactiveBehaviour> behaviours
		{
			get { return _behaviours; }
		}

		public Signal<AbstractReactiveBehaviour> behaviourRemoved
		{
			get { return _behaviourRemoved; }
		}

		public ReactiveModule AddBehavior(AbstractReactiveBehaviour behaviour)
		{
			behaviour.module = this;
			_behaviours.Add(behaviour);
			return this;
		}

		public T GetBehaviour<T>() where T : AbstractReactiveBehaviour
		{
			foreach (AbstractReactiveBehaviour behaviour in _behaviours)
			{
				if (behaviour is T)
				{
					return (T)behaviour;
				}
			}
			return null;
		}

		public void RemoveBehaviour(AbstractReactiveBehaviour behaviour)
		{
			if (_behaviours.Remove(behaviour))
			{
				behaviour.module = null;
				_behaviourRemoved.Execute(behaviour);
			}
		}

		public void RemoveBehaviour(int index)
		{
			RemoveBehaviour(_behaviours[index]);
		}

		public override void Update(Environment environment, float deltaTime)
		{
			foreach (AbstractReactiveBehaviour behaviour in _behaviours.ToArray())
			{
				if (behaviour.module == this)
				{
					behaviour.Update(Owner, environment, deltaTime);
				}
			}
		}
	}
}
