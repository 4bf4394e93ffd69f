/*
 * Passes an effect object to handlers of SET_AGENT or SET_PARTICLE_SYSTEM: either an Agent with
 * its UniqueFxAgentId, or a ParticleSystem with its UniqueFxParticleSystemId. The constructor used
 * fills one pair, and the other pair keeps its defaults with a null object reference.
 */
using Avocadow.AI.Core.Msa;
using Ownion.Event;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Event
{
	public class FxEvent : MVCEvent
	{
		public UniqueFxAgentId agentId;
		public Agent agent;
		public UniqueFxParticleSystemId particleSystemId;
		public ParticleSystem particleSystem;

		public static readonly int SET_AGENT = EventIdProvider.GetNextId("FxEvent.SET_AGENT");
		public static readonly int SET_PARTICLE_SYSTEM = EventIdProvider.GetNextId("FxEvent.SET_PARTICLE_SYSTEM");

		public FxEvent(int eventId, UniqueFxAgentId agentId, Agent agent) : base(eventId)
		{
			this.agentId = agentId;
			this.agent = agent;
		}

		public FxEvent(int eventId, UniqueFxParticleSystemId particleSystemId, ParticleSystem particleSystem) : base(eventId)
		{
			this.particleSystemId = particleSystemId;
			this.particleSystem = particleSystem;
		}
	}
}
