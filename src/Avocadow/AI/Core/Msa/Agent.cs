using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module;
using UnityEngine;

namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// A character of the simulation: the player, a horse, an NPC. Its body in the scene is its actor; what it
	/// can do are its modules, found by type. Each agent has its own id, given when it is made.
	/// </summary>
	public class Agent
	{
		private static uint _nextId = 1;

		private uint _id;
		private IActor _actor;
		private Environment _environment;
		private List<AbstractModule> _modules = new List<AbstractModule>();

		public Agent()
		{
			_id = _nextId++;
		}

		public Agent(IActor actor, Environment environment) : this()
		{
			_actor = actor;
			_environment = environment;
		}

		public uint id
		{
			get { return _id; }
		}

		public IActor actor
		{
			get { return _actor; }
			set { _actor = value; }
		}

		/// <summary>The environment the agent was added to (Environment.AddAgent).</summary>
		public Environment environment
		{
			get { return _environment; }
			set { _environment = value; }
		}

		/// <summary>Where the agent stands: its actor's place in the scene, else its body's origin.</summary>
		public Vector3 position
		{
			get
			{
				if (_actor != null)
				{
					return _actor.position;
				}
				BodyModule body = GetModule<BodyModule>();
				return body != null ? body.Origin : Vector3.zero;
			}
		}

		/// <summary>Where the agent faces: its actor's direction in the scene, else its body's.</summary>
		public Vector3 direction
		{
			get
			{
				if (_actor != null)
				{
					return _actor.direction;
				}
				BodyModule body = GetModule<BodyModule>();
				return (body != null ? body.Rotation : Quaternion.identity) * new Vector3(0f, 0f, 1f);
			}
		}

		public void AddModule(AbstractModule module)
		{
			module.Owner = this;
			_modules.Add(module);
		}

		public void AddModule<T>(T module) where T : AbstractModule
		{
			AddModule((AbstractModule)module);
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
