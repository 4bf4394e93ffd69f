using System.Collections.Generic;
using Avocadow.AI.Core.Msa;
using Ownion.Model;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Model
{
	public class FxModel : IModel
	{
		private Dictionary<UniqueFxAgentId, Agent> _agents = new Dictionary<UniqueFxAgentId, Agent>();
		private Dictionary<UniqueFxParticleSystemId, ParticleSystem> _particleSystems = new Dictionary<UniqueFxParticleSystemId, ParticleSystem>();

		public void SetAgent(UniqueFxAgentId agentId, Agent agent)
		{
			_agents[agentId] = agent;
		}

		public void SetParticleSystem(UniqueFxParticleSystemId particleSystemId, ParticleSystem particleSystem)
		{
			_particleSystems[particleSystemId] = particleSystem;
		}

		public void Reset()
		{
			_agents.Clear();
			_particleSystems.Clear();
		}

		public void Destroy()
		{
			Reset();
		}
	}
}
