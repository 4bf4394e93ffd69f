namespace Avocadow.AI.Core.Msa.Module.Reactive
{
	public abstract class AbstractReactiveBehaviour
	{
		private ReactiveModule _module;

		public ReactiveModule module
		{
			get { return _module; }
			set { _module = value; }
		}

		public abstract void Update(Agent owner, Environment environment, float deltaTime);
	}
}
