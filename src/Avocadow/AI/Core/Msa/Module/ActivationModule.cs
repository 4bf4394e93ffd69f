using Avocadow.Type;
using Signal;

namespace Avocadow.AI.Core.Msa.Module
{
	public class ActivationModule : AbstractModule
	{
		private Activation _activation;
		private bool _isActive;
		private Signal<ActivationModule> _resumed = new Signal<ActivationModule>();

		public ActivationModule(Activation activation)
		{
			_activation = activation;
		}

		public Signal<ActivationModule> resumed
		{
			get { return _resumed; }
		}

		public void Update(Environment environment)
		{
			foreach (Agent agent in environment.agents.ToArray())
			{
				ActivationModule other = agent.GetModule<ActivationModule>();
				if (agent != Owner && other != null && !other._isActive &&
					UnityEngine.Vector3.Distance(agent.position, Owner.position) <= other._activation.frustumSize)
				{
					other._isActive = true;
					other._resumed.Execute(other);
				}
			}
		}
	}
}
