using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Controller
{
	public class AgentController : MonoBehaviour
	{
		private static Environment _environment;

		public float boundingSphereRadius = 1f;
		public float maxSpeed = 5f;
		public float activationDistance = 25f;

		private Agent _agent;
		private Signal<Agent> _agentCreated = new Signal<Agent>();

		public static Environment environment
		{
			get { return _environment; }
			set { _environment = value; }
		}

		public Agent agent
		{
			get { return _agent; }
		}

		public Signal<Agent> agentCreated
		{
			get { return _agentCreated; }
		}

		public void Start()
		{
			if (_agent == null)
			{
				Engine engine = new Engine();
				engine.maxSpeed = maxSpeed;
				Body body = new Body();
				body.boundingSphereRadius = boundingSphereRadius;
				_agent = new Agent();
				_agent.actor = new Actor(gameObject, engine);
				_agent.AddModule(new BodyModule(transform.position, transform.rotation, body));
				_agent.AddModule(new LocomotionModule(_agent.actor));
				_agent.AddModule(new NavigationModule());
				Activation activation = new Activation();
				activation.frustumSize = activationDistance;
				_agent.AddModule(new ActivationModule(activation));
			}
			if (_agent.environment == null && _environment != null)
			{
				_environment.AddAgent(_agent);
				_agentCreated.Execute(_agent);
			}
		}

		public void OnDestroy()
		{
			if (_agent != null && _agent.environment != null)
			{
				_agent.environment.RemoveAgent(_agent);
			}
		}
	}
}
