using System.Collections.Generic;

namespace Avocadow.AI.Core.Msa
{
	public class Team
	{
		private string _name;
		private List<Agent> _agents = new List<Agent>();

		public Team(string name)
		{
			_name = name;
		}

		public string name
		{
			get { return _name; }
		}

		public List<Agent> agents
		{
			get { return _agents; }
		}

		public void Add(Agent agent)
		{
			_agents.Add(agent);
			agent.team = this;
		}
	}
}
