using System.Collections.Generic;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Signal;
using UnityEngine;

namespace Prisaro.AiScript
{
	public class RangedReactiveBehaviour : AbstractReactiveBehaviour
	{
		private List<float> _entryDistance;
		private List<float> _exitDistance;
		private Agent _originAgent;
		private Vector3 _origin;
		private Signal<int> _circleChanged;
		private int _circleId = -1;

		public RangedReactiveBehaviour(List<float> entryDistance, List<float> exitDistance, Agent origin, Signal<int> circleChanged)
		{
			_entryDistance = entryDistance;
			_exitDistance = exitDistance;
			_originAgent = origin;
			_circleChanged = circleChanged;
		}

		public RangedReactiveBehaviour(List<float> entryDistance, List<float> exitDistance, Vector3 origin, Signal<int> circleChanged)
		{
			_entryDistance = entryDistance;
			_exitDistance = exitDistance;
			_origin = origin;
			_circleChanged = circleChanged;
		}

		public override void Update(Agent owner, Environment environment, float deltaTime)
		{
			ComputeRange(owner, false);
		}

		public void ComputeRange(Agent agent, bool force)
		{
			Vector3 origin = _originAgent != null ? _originAgent.position : _origin;
			float distance = Vector3.Distance(agent.position, origin);
			int circle = _circleId;
			if (circle == -1)
			{
				circle = 0;
				while (circle < _entryDistance.Count && distance > _entryDistance[circle])
				{
					circle++;
				}
			}
			else
			{
				while (circle < _exitDistance.Count && distance > _exitDistance[circle])
				{
					circle++;
				}
				while (circle > 0 && distance < _entryDistance[circle - 1])
				{
					circle--;
				}
			}
			if (circle != _circleId || force)
			{
				_circleId = circle;
				_circleChanged.Execute(circle);
			}
		}
	}
}
