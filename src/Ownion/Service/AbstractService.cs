using Ownion.Context;
using Ownion.EventDispatcher;
using Ownion.Model;

namespace Ownion.Service
{
	public abstract class AbstractService
	{
		private AbstractContext _context;
		private ServiceUpdateMode _updateMode = ServiceUpdateMode.EVERY_TICK;
		private bool _paused;

		public AbstractContext context
		{
			get { return _context; }
			internal set { _context = value; }
		}

		public ServiceUpdateMode updateMode
		{
			get { return _updateMode; }
		}

		public bool paused
		{
			get { return _paused; }
		}

		public Dispatcher Dispatcher
		{
			get { return _context.dispatcher; }
		}

		public T GetModel<T>() where T : class, IModel
		{
			return _context.GetModel<T>();
		}

		public T GetService<T>() where T : AbstractService
		{
			return _context.GetService<T>();
		}

		public T GetDuplicate<T>(int id) where T : class, IModel
		{
			return _context.GetDuplicate<T>(id);
		}

		public void ChangeUpdateMode(ServiceUpdateMode mode)
		{
			_updateMode = mode;
		}

		public void Pause()
		{
			if (!_paused)
			{
				_paused = true;
				Paused();
			}
		}

		public void Resume()
		{
			if (_paused)
			{
				_paused = false;
				Resumed();
			}
		}

		public virtual void Start()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void Stop()
		{
		}

		public virtual void Paused()
		{
		}

		public virtual void Resumed()
		{
		}

		public virtual void Destroy()
		{
		}
	}
}
