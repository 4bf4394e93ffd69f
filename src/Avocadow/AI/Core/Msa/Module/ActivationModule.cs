using Avocadow.Type;
using Signal;

namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// The agent's waking: an agent starts asleep and is resumed (resumed tells it) when an agent comes within
	/// its zone (Activation.frustumSize). Update wakes the agents of the environment whose zone holds this
	/// module's agent.
	/// </summary>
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

		/// <summary>Wakes each sleeping agent of the environment whose zone holds this module's agent.</summary>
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
