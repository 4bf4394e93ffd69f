using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Ownion.Model;
using Ownion.Service;

namespace Ownion.Controller
{
	public abstract class AbstractController
	{
		private AbstractContext _context;
		private IEvent _evt;

		internal void Run(AbstractContext owner, IEvent dispatched)
		{
			if (_context == null)
			{
				_context = owner;
				CreationComplete();
			}
			_evt = dispatched;
			Execute();
		}

		public IEvent evt
		{
			get { return _evt; }
		}

		public T GetEvent<T>() where T : class, IEvent
		{
			return _evt as T;
		}

		public Dispatcher Dispatcher
		{
			get { return _context.dispatcher; }
		}

		public T GetModel<T>() where T : class, IModel
		{
			return _context.GetModel<T>();
		}

		public bool ModelExists<T>() where T : class, IModel
		{
			return _context.ModelExists<T>();
		}

		public T GetService<T>() where T : AbstractService
		{
			return _context.GetService<T>();
		}

		public T GetServiceById<T>(int id) where T : AbstractService
		{
			return _context.GetServiceById<T>(id);
		}

		public T GetDuplicate<T>(int id) where T : class, IModel
		{
			return _context.GetDuplicate<T>(id);
		}

		public virtual void CreationComplete()
		{
		}

		public virtual void Execute()
		{
		}

		public virtual void Reset()
		{
		}
	}
}
