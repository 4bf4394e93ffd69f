using System;
using System.Collections.Generic;
using Ownion.Controller;
using Ownion.Event;
using Ownion.EventDispatcher;
using Ownion.Mediator;
using Ownion.Model;
using Ownion.Service;
using Ownion.Type;
using UnityEngine;

namespace Ownion.Context
{
	public abstract class AbstractContext : MonoBehaviour
	{
		private static AbstractContext _current;
		private static readonly Dictionary<System.Type, IModel> _awaited = new Dictionary<System.Type, IModel>();
		private static readonly Dictionary<System.Type, Dictionary<int, IModel>> _awaitedDuplicates = new Dictionary<System.Type, Dictionary<int, IModel>>();
		private static readonly List<AbstractMediator> _waitingMediators = new List<AbstractMediator>();
		private static readonly Dictionary<System.Type, AbstractService> _singletonServices = new Dictionary<System.Type, AbstractService>();

		private readonly Dispatcher _dispatcher = new Dispatcher();
		private bool _servicesStarted;
		private readonly List<AbstractContextExtension> _extensions = new List<AbstractContextExtension>();
		private readonly Dictionary<System.Type, IModel> _models = new Dictionary<System.Type, IModel>();
		private readonly Dictionary<System.Type, Dictionary<int, IModel>> _duplicates = new Dictionary<System.Type, Dictionary<int, IModel>>();
		private readonly Dictionary<System.Type, AbstractController> _controllers = new Dictionary<System.Type, AbstractController>();
		private readonly Dictionary<string, ControllerBinding> _bindings = new Dictionary<string, ControllerBinding>();
		private readonly List<AbstractService> _services = new List<AbstractService>();
		private readonly Dictionary<int, AbstractService> _servicesById = new Dictionary<int, AbstractService>();

		public static AbstractContext current
		{
			get { return _current; }
		}

		public Dispatcher dispatcher
		{
			get { return _dispatcher; }
		}

		#region Unity messages
		protected virtual void Awake()
		{
			_current = this;
			Awaked();
			Bind();
			BindServices();
		}

		protected virtual void Start()
		{
			foreach (AbstractContextExtension extension in _extensions)
			{
				extension.DispatchStartEvents(_dispatcher);
			}
			foreach (AbstractService service in _services.ToArray())
			{
				service.Start();
			}
			_servicesStarted = true;
			DispatchStartEvents();
		}

		protected virtual void Update()
		{
			Timer.UpdateTimers(Time.deltaTime);
			UpdateServices(ServiceUpdateMode.EVERY_TICK);
			foreach (AbstractMediator mediator in _waitingMediators.ToArray())
			{
				if (mediator == null || mediator.TryModelsReady())
				{
					_waitingMediators.Remove(mediator);
				}
			}
		}

		protected virtual void FixedUpdate()
		{
			UpdateServices(ServiceUpdateMode.FIXE_UPDATE);
		}

		public virtual void OnApplicationFocus(bool focusStatus)
		{
			foreach (AbstractService service in _services)
			{
				if (focusStatus)
				{
					service.Resume();
				}
				else
				{
					service.Pause();
				}
			}
		}

		protected virtual void OnDestroy()
		{
			DispatchDestroyEvents();
			foreach (AbstractController controller in _controllers.Values)
			{
				controller.Reset();
			}
			foreach (AbstractService service in _services)
			{
				if (_servicesStarted && !_singletonServices.ContainsValue(service))
				{
					service.Stop();
					service.Destroy();
				}
			}
			foreach (KeyValuePair<System.Type, IModel> model in _models)
			{
				if (!ContextHandler.GetInstance().singletons.ContainsValue(model.Value))
				{
					model.Value.Destroy();
				}
			}
			foreach (Dictionary<int, IModel> duplicates in _duplicates.Values)
			{
				foreach (IModel duplicate in duplicates.Values)
				{
					duplicate.Destroy();
				}
			}
			if (_current == this)
			{
				_current = null;
			}
		}
		#endregion

		#region What a context says
		public virtual void Awaked()
		{
		}

		public virtual void Bind()
		{
		}

		public virtual void BindServices()
		{
		}

		public virtual void DispatchStartEvents()
		{
		}

		public virtual void DispatchDestroyEvents()
		{
		}
		#endregion

		#region Binding
		public void PlugExtension(AbstractContextExtension extension)
		{
			_extensions.Add(extension);
			extension.Plug(this);
		}

		public void BindModel<T>() where T : class, IModel, new()
		{
			System.Type type = typeof(T);
			if (!_models.ContainsKey(type))
			{
				IModel model;
				if (_awaited.TryGetValue(type, out model))
				{
					_awaited.Remove(type);
				}
				_models[type] = model != null ? model : new T();
			}
		}

		public void BindModel<TInterface, T>() where T : class, IModel, TInterface, new()
		{
			BindModel<T>();
		}

		public void BindModelAsSingleton<T>() where T : class, IModel, new()
		{
			System.Type type = typeof(T);
			Dictionary<System.Type, IModel> singletons = ContextHandler.GetInstance().singletons;
			if (!singletons.ContainsKey(type))
			{
				_models.Remove(type);
				BindModel<T>();
				singletons[type] = _models[type];
			}
			_models[type] = singletons[type];
		}

		public void BindDuplicate<T>(int id) where T : class, IModel, new()
		{
			Dictionary<int, IModel> duplicates;
			if (!_duplicates.TryGetValue(typeof(T), out duplicates))
			{
				duplicates = new Dictionary<int, IModel>();
				_duplicates[typeof(T)] = duplicates;
			}
			if (!duplicates.ContainsKey(id))
			{
				IModel model = null;
				Dictionary<int, IModel> awaited;
				if (_awaitedDuplicates.TryGetValue(typeof(T), out awaited) && awaited.TryGetValue(id, out model))
				{
					awaited.Remove(id);
				}
				duplicates[id] = model != null ? model : new T();
			}
		}

		public ControllerBinding BindController<T>(int eventId) where T : AbstractController, new()
		{
			ControllerBinding binding;
			if (_bindings.TryGetValue(eventId + typeof(T).FullName, out binding))
			{
				return binding;
			}
			binding = new ControllerBinding();
			_bindings[eventId + typeof(T).FullName] = binding;
			_dispatcher.BindController(eventId, evt =>
			{
				AbstractController controller;
				if (!_controllers.TryGetValue(typeof(T), out controller))
				{
					controller = new T();
					_controllers[typeof(T)] = controller;
				}
				controller.Run(this, evt);
				binding.LoadHookedScenes(evt);
			});
			return binding;
		}

		public void RegisterService(AbstractService service)
		{
			service.context = this;
			_services.Add(service);
		}

		public void RegisterService(AbstractService service, int id)
		{
			RegisterService(service);
			_servicesById[id] = service;
		}
		public void RegisterServiceAsSingleton<T>() where T : AbstractService, new()
		{
			AbstractService service;
			if (!_singletonServices.TryGetValue(typeof(T), out service))
			{
				service = new T();
				_singletonServices[typeof(T)] = service;
			}
			RegisterService(service);
		}
		#endregion

		#region Lookup
		public T GetModel<T>() where T : class, IModel
		{
			IModel model;
			if (_models.TryGetValue(typeof(T), out model))
			{
				return (T)model;
			}
			foreach (IModel bound in _models.Values)
			{
				if (bound is T)
				{
					return (T)bound;
				}
			}
			return null;
		}

		public T GetDuplicate<T>(int id) where T : class, IModel
		{
			Dictionary<int, IModel> duplicates;
			IModel model;
			if (_duplicates.TryGetValue(typeof(T), out duplicates) && duplicates.TryGetValue(id, out model))
			{
				return (T)model;
			}
			return null;
		}

		public static T WaitDuplicate<T>(int id) where T : class, IModel, new()
		{
			T model = _current != null ? _current.GetDuplicate<T>(id) : null;
			if (model == null)
			{
				Dictionary<int, IModel> awaited;
				if (!_awaitedDuplicates.TryGetValue(typeof(T), out awaited))
				{
					awaited = new Dictionary<int, IModel>();
					_awaitedDuplicates[typeof(T)] = awaited;
				}
				IModel waiting;
				if (!awaited.TryGetValue(id, out waiting))
				{
					waiting = new T();
					awaited[id] = waiting;
				}
				model = (T)waiting;
			}
			return model;
		}

		public bool ModelExists<T>() where T : class, IModel
		{
			return GetModel<T>() != null || _duplicates.ContainsKey(typeof(T));
		}

		public static T WaitModel<T>() where T : class, IModel, new()
		{
			T model = _current != null ? _current.GetModel<T>() : null;
			if (model == null)
			{
				IModel awaited;
				if (!_awaited.TryGetValue(typeof(T), out awaited))
				{
					awaited = new T();
					_awaited[typeof(T)] = awaited;
				}
				model = (T)awaited;
			}
			return model;
		}

		public T GetService<T>() where T : AbstractService
		{
			foreach (AbstractService service in _services)
			{
				if (service is T)
				{
					return (T)service;
				}
			}
			return null;
		}

		public T GetServiceById<T>(int id) where T : AbstractService
		{
			AbstractService service;
			if (_servicesById.TryGetValue(id, out service))
			{
				return service as T;
			}
			return null;
		}

		internal bool IsDuplicateBound(System.Type type, int id)
		{
			Dictionary<int, IModel> duplicates;
			return _duplicates.TryGetValue(type, out duplicates) && duplicates.ContainsKey(id);
		}

		internal bool IsBound(System.Type type)
		{
			foreach (KeyValuePair<System.Type, IModel> bound in _models)
			{
				if (type.IsAssignableFrom(bound.Key))
				{
					return !(bound.Value is IAwaitedModel) || ((IAwaitedModel)bound.Value).ready;
				}
			}
			return false;
		}

		internal static void WaitForModels(AbstractMediator mediator)
		{
			_waitingMediators.Add(mediator);
		}
		#endregion

		private void UpdateServices(ServiceUpdateMode mode)
		{
			foreach (AbstractService service in _services.ToArray())
			{
				if (service.updateMode == mode && !service.paused)
				{
					service.Update();
				}
			}
		}
	}
}
