using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module;

namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// The simulation the agents live in: its agents (found by id), its teams (found by name); timeScale slows
	/// or speeds its time (1: normal). Update brings the agents' sight up to date.
	/// </summary>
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

		/// <summary>True while the simulation's time runs (time scale above zero).</summary>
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

		/// <summary>The agent of that id in the environment, or null.</summary>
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

		/// <summary>The team of that name, made the first time it is asked for.</summary>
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

		/// <summary>A step of the simulation: each agent's vision looks at the agents it watches.</summary>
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
