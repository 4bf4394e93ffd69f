using System.Collections.Generic;
using Avocadow.AI.Core.Msa;
using Ownion.Model;
using Prisaro.Type.Enum;
using Signal;
using UnityEngine;

namespace Prisaro.Model
{
	public class FxModel : IModel
	{
		private Dictionary<UniqueFxAgentId, Agent> _agents = new Dictionary<UniqueFxAgentId, Agent>();
		private Dictionary<UniqueFxParticleSystemId, ParticleSystem> _particleSystems = new Dictionary<UniqueFxParticleSystemId, ParticleSystem>();
		private Signal<UniqueFxAgentId> _agentChanged = new Signal<UniqueFxAgentId>();
		private Signal<UniqueFxParticleSystemId> _particleSystemChanged = new Signal<UniqueFxParticleSystemId>();

		public Signal<UniqueFxAgentId> agentChanged
		{
			get { return _agentChanged; }
		}

		public Signal<UniqueFxParticleSystemId> particleSystemChanged
		{
			get { return _particleSystemChanged; }
		}

		public void SetAgent(UniqueFxAgentId agentId, Agent agent)
		{
			_agents[agentId] = agent;
			_agentChanged.Execute(agentId);
		}

		public Agent GetAgent(UniqueFxAgentId agentId)
		{
			Agent agent;
			return _agents.TryGetValue(agentId, out agent) ? agent : null;
		}

		public void SetParticleSystem(UniqueFxParticleSystemId particleSystemId, ParticleSystem particleSystem)
		{
			_particleSystems[particleSystemId] = particleSystem;
			_particleSystemChanged.Execute(particleSystemId);
		}

		public ParticleSystem GetParticleSystem(UniqueFxParticleSystemId particleSystemId)
		{
			ParticleSystem particleSystem;
			return _particleSystems.TryGetValue(particleSystemId, out particleSystem) ? particleSystem : null;
		}

		public void Reset()
		{
			_agents.Clear();
			_particleSystems.Clear();
		}

		public void Destroy()
		{
			Reset();
			_agentChanged.Dispose();
			_particleSystemChanged.Dispose();
		}
	}
}
