namespace Avocadow.AI.Core.Msa.Module
{
	public abstract class AbstractModule
	{
		private Agent _owner;

		public Agent Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		public virtual void Update(Environment environment, float deltaTime)
		{
		}
	}
}
