using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module;

namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// A character of the simulation: the player, a horse, an NPC. It lives in an environment, has a body (its
	/// actor) and modules that give it its abilities.
	/// </summary>
	public class Agent
	{
		private List<AbstractModule> _modules = new List<AbstractModule>();
		private IActor _actor;
		private Environment _environment;

		public IActor actor
		{
			get { return _actor; }
			set { _actor = value; }
		}

		public Environment environment
		{
			get { return _environment; }
			set { _environment = value; }
		}

		public void AddModule(AbstractModule module)
		{
			module.Owner = this;
			_modules.Add(module);
		}

		/// <summary>The agent's module of type T, or null.</summary>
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
