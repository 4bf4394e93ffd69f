using System;
using System.Collections.Generic;
using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class VisionModule : AbstractModule
	{
		private Vision _vision;
		private Dictionary<uint, Signal<Agent>> _onSight = new Dictionary<uint, Signal<Agent>>();
		private Dictionary<uint, Signal<Agent>> _offSight = new Dictionary<uint, Signal<Agent>>();
		private Dictionary<uint, bool> _seen = new Dictionary<uint, bool>();
		private List<uint> _nearAgentsId = new List<uint>();
		private List<float> _nearAgentsDistance = new List<float>();
		private Signal<VisionModule> _changed = new Signal<VisionModule>();

		public VisionModule(Vision vision)
		{
			_vision = vision;
		}

		public List<uint> nearAgentsId
		{
			get { return _nearAgentsId; }
		}

		public List<float> nearAgentsDistance
		{
			get { return _nearAgentsDistance; }
		}

		public Signal<VisionModule> changed
		{
			get { return _changed; }
		}

		public void BindOnSight(uint agentId, Action<Agent> callback)
		{
			Signal<Agent> onSight;
			if (!_onSight.TryGetValue(agentId, out onSight))
			{
				onSight = new Signal<Agent>();
				_onSight[agentId] = onSight;
				_seen[agentId] = false;
			}
			onSight.Bind(callback);
		}

		public void BindOffSight(uint agentId, Action<Agent> callback)
		{
			Signal<Agent> offSight;
			if (!_offSight.TryGetValue(agentId, out offSight))
			{
				offSight = new Signal<Agent>();
				_offSight[agentId] = offSight;
			}
			if (!_seen.ContainsKey(agentId))
			{
				_seen[agentId] = false;
			}
			offSight.Bind(callback);
		}

		public bool HasOnSight(uint agentId, Action<Agent> callback)
		{
			Signal<Agent> onSight;
			return _onSight.TryGetValue(agentId, out onSight) && onSight.HasCallback(callback);
		}

		public int IsOnSight(Agent agent)
		{
			return _nearAgentsId.IndexOf(agent.id);
		}

		public void UnbindOnSight(uint agentId, Action<Agent> callback)
		{
			Signal<Agent> onSight;
			if (_onSight.TryGetValue(agentId, out onSight))
			{
				onSight.Unbind(callback);
			}
		}

		public void Update(Environment environment)
		{
			_nearAgentsId.Clear();
			_nearAgentsDistance.Clear();
			foreach (Agent agent in environment.agents)
			{
				if (agent != Owner && Sees(agent))
				{
					_nearAgentsId.Add(agent.id);
					_nearAgentsDistance.Add((agent.position - Owner.position).magnitude);
				}
			}
			_changed.Execute(this);
			foreach (uint agentId in new List<uint>(_seen.Keys))
			{
				Agent agent = environment.GetAgentById(agentId);
				bool seen = agent != null && Sees(agent);
				bool wasSeen = _seen[agentId];
				_seen[agentId] = seen;
				Signal<Agent> changed;
				if (seen != wasSeen && (seen ? _onSight : _offSight).TryGetValue(agentId, out changed))
				{
					changed.Execute(agent);
				}
			}
		}

		private bool Sees(Agent agent)
		{
			Vector3 toAgent = agent.position - Owner.position;
			float reach = _vision.visionSphereRadius;
			BodyModule body = agent.GetModule<BodyModule>();
			if (body != null)
			{
				reach += body.body.boundingSphereRadius;
			}
			if (toAgent.magnitude > reach)
			{
				return false;
			}
			return _vision.visionFieldOfView >= 360f || toAgent.magnitude == 0f ||
				Vector3.Angle(Owner.direction, toAgent) <= _vision.visionFieldOfView * 0.5f;
		}
	}
}
