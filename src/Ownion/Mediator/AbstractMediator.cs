using System.Collections.Generic;
using Ownion.Context;
using Ownion.EventDispatcher;
using Ownion.Model;
using Ownion.Service;
using UnityEngine;

namespace Ownion.Mediator
{
	public abstract class AbstractMediator : MonoBehaviour
	{
		private readonly List<System.Type> _waitedModels = new List<System.Type>();
		private readonly List<KeyValuePair<System.Type, int>> _waitedDuplicates = new List<KeyValuePair<System.Type, int>>();

		protected virtual void Start()
		{
			Initialize();
			if (!TryModelsReady())
			{
				AbstractContext.WaitForModels(this);
			}
		}

		protected virtual void OnDestroy()
		{
			Destroy();
		}

		internal bool TryModelsReady()
		{
			if (AbstractContext.current == null)
			{
				return false;
			}
			foreach (System.Type type in _waitedModels)
			{
				if (!AbstractContext.current.IsBound(type))
				{
					return false;
				}
			}
			foreach (KeyValuePair<System.Type, int> duplicate in _waitedDuplicates)
			{
				if (!AbstractContext.current.IsDuplicateBound(duplicate.Key, duplicate.Value))
				{
					return false;
				}
			}
			ModelsReady();
			return true;
		}

		public virtual void Initialize()
		{
		}

		public virtual void ModelsReady()
		{
		}

		public virtual void Destroy()
		{
		}

		public Dispatcher Dispatcher
		{
			get { return AbstractContext.current.dispatcher; }
		}

		public T GetModel<T>() where T : class, IModel
		{
			return AbstractContext.current.GetModel<T>();
		}

		public bool ModelExists<T>() where T : class, IModel
		{
			return AbstractContext.current.ModelExists<T>();
		}

		public T WaitModel<T>() where T : class, IModel, new()
		{
			_waitedModels.Add(typeof(T));
			return AbstractContext.WaitModel<T>();
		}

		public T GetService<T>() where T : AbstractService
		{
			return AbstractContext.current.GetService<T>();
		}

		public T GetServiceById<T>(int id) where T : AbstractService
		{
			return AbstractContext.current.GetServiceById<T>(id);
		}

		public T GetDuplicate<T>(int id) where T : class, IModel
		{
			return AbstractContext.current.GetDuplicate<T>(id);
		}

		public T WaitDuplicate<T>(int id) where T : class, IModel, new()
		{
			_waitedDuplicates.Add(new KeyValuePair<System.Type, int>(typeof(T), id));
			return AbstractContext.WaitDuplicate<T>(id);
		}
	}
}
