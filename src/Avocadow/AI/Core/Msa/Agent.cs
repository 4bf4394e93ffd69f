using System.Collections.Generic;
using Avocadow.AI.Core.Msa.Module;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa
{
	public class Agent
	{
		private static uint _nextId = 1;

		private uint _id;
		private IActor _actor;
		private Environment _environment;
		private Team _team;
		private List<AbstractModule> _modules = new List<AbstractModule>();
		private Signal<Agent> _removed = new Signal<Agent>();

		public Agent()
		{
			_id = _nextId++;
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

		public Team team
		{
			get { return _team; }
			set { _team = value; }
		}

		public Environment environment
		{
			get { return _environment; }
			set { _environment = value; }
		}

		public Signal<Agent> removed
		{
			get { return _removed; }
		}

		public List<AbstractModule> modules
		{
			get { return _modules; }
		}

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

		public void RemoveModule<T>() where T : AbstractModule
		{
			T module = GetModule<T>();
			if (module != null)
			{
				_modules.Remove(module);
				module.Owner = null;
			}
		}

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
