using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module;

namespace Avocadow.AI.Core.Msa
{
	public class Environment
	{
		private float _timeScale = 1f;
		private List<Agent> _agents = new List<Agent>();
		private Dictionary<string, Team> _teams = new Dictionary<string, Team>();

		public float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = value; }
		}

		public bool running
		{
			get { return _timeScale > 0f; }
		}

		public List<Agent> agents
		{
			get { return _agents; }
		}

		public void AddAgent(Agent agent)
		{
			agent.environment = this;
			_agents.Add(agent);
		}

		public void RemoveAgent(Agent agent)
		{
			_agents.Remove(agent);
		}

		public Agent GetAgentById(uint id)
		{
			foreach (Agent agent in _agents)
			{
				if (agent.id == id)
				{
					return agent;
				}
			}
			return null;
		}

		public Team GetTeamByName(string name)
		{
			Team team;
			if (!_teams.TryGetValue(name, out team))
			{
				team = new Team(name);
				_teams[name] = team;
			}
			return team;
		}

		public void Update()
		{
			foreach (Agent agent in _agents.ToArray())
			{
				VisionModule vision = agent.GetModule<VisionModule>();
				if (vision != null)
				{
					vision.Update(this);
				}
			}
		}
	}
}
