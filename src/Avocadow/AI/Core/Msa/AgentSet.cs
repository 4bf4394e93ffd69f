using System;
using System.Collections.Generic;

namespace Avocadow.AI.Core.Msa
{
	public class AgentSet
	{
		private Func<Agent, bool> _filter;
		private List<Agent> _agents = new List<Agent>();

		public int Count
		{
			get { return _agents.Count; }
		}

		public Agent this[int index]
		{
			get { return _agents[index]; }
		}

		public void Where(Func<Agent, bool> filter)
		{
			_filter = filter;
		}

		public void Reset()
		{
			_agents.Clear();
		}

		public void SetNearAgentList(Environment environment, List<uint> agentsId, List<float> agentsDistance)
		{
			for (int i = 0; i < agentsId.Count; i++)
			{
				Agent agent = environment.GetAgentById(agentsId[i]);
				if (agent != null && (_filter == null || _filter(agent)))
				{
					_agents.Add(agent);
				}
			}
		}
	}
}
