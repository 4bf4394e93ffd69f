using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module;

namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// A character of the simulation: the player, a horse, an NPC. Its body in the scene is its actor; what it
	/// can do are its modules, found by type.
	/// </summary>
	public class Agent
	{
		private IActor _actor;
		private Environment _environment;
		private List<AbstractModule> _modules = new List<AbstractModule>();

		public Agent(IActor actor, Environment environment)
		{
			_actor = actor;
			_environment = environment;
		}

		public IActor actor
		{
			get { return _actor; }
		}

		public Environment environment
		{
			get { return _environment; }
		}

		public void AddModule(AbstractModule module)
		{
			_modules.Add(module);
		}

		/// <summary>The agent's module of that type, or null.</summary>
		public T GetModule<T>() where T : AbstractModule
		{
			foreach (AbstractModule module in _modules)
			{
				if (module is T)
				{
					return (T)module;
				}
			}
			return null;
		}
	}
}
