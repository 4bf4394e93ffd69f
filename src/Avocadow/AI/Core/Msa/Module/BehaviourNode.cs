using System.Collections.Generic;

namespace Avocadow.AI.Core.Msa.Module
{
	public abstract class BehaviourNode
	{
		private Dictionary<Agent, Dictionary<string, object>> _data = new Dictionary<Agent, Dictionary<string, object>>();

		public void InitializeData(string key, object value, Agent agent)
		{
			Dictionary<string, object> agentData;
			if (!_data.TryGetValue(agent, out agentData))
			{
				agentData = new Dictionary<string, object>();
				_data[agent] = agentData;
			}
			agentData[key] = value;
		}

		public T GetData<T>(string key, Agent agent)
		{
			Dictionary<string, object> agentData;
			object value;
			if (_data.TryGetValue(agent, out agentData) && agentData.TryGetValue(key, out value))
			{
				return (T)value;
			}
			return default(T);
		}

		public void ClearData(Agent agent)
		{
			_data.Remove(agent);
		}

		public abstract void Run(Agent agent, Environment environment, float deltaTime);
	}
}
