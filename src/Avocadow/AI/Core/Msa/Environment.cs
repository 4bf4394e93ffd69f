using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Pathfinding;
using UnityEngine;

namespace Avocadow.AI.Core.Msa
{
	public class Environment
	{
		private float _timeScale = 1f;
		private Terrain _terrainReference;
		private List<Agent> _agents = new List<Agent>();
		private Dictionary<string, Team> _teams = new Dictionary<string, Team>();
		private PathManager _pathManager = new PathManager();

		public float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = value; }
		}

		public bool running
		{
			get { return _timeScale > 0f; }
		}

		public PathManager pathManager
		{
			get { return _pathManager; }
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
			if (_agents.Remove(agent))
			{
				agent.environment = null;
				agent.removed.Execute(agent);
			}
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

		public Agent GetAgentByTag(string tag)
		{
			foreach (Agent agent in _agents)
			{
				if (agent.actor != null && agent.actor.gameObject.name == tag)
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

		public void Update(float deltaTime)
		{
			float time = deltaTime * _timeScale;
			foreach (Agent agent in _agents.ToArray())
			{
				if (agent.environment != this)
				{
					continue;
				}
				foreach (AbstractModule module in agent.modules.ToArray())
				{
					module.Update(this, time);
				}
				VisionModule vision = agent.GetModule<VisionModule>();
				if (vision != null)
				{
					vision.Update(this);
				}
			}
		}

		public Terrain terrainReference
		{
			get { return _terrainReference; }
			set { _terrainReference = value; }
		}
	}
}
