using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Ownion.Model;
using Ownion.Service;

namespace Ownion.Controller
{
	/// <summary>
	/// A controller, made once for its context when an event bound to it is first dispatched:
	/// CreationComplete once, Execute for each event with evt set, Reset when its context goes.
	/// </summary>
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

		/// <summary>The service registered under the id, or null.</summary>
		public T GetServiceById<T>(int id) where T : AbstractService
		{
			return _context.GetServiceById<T>(id);
		}

		/// <summary>The instance of the model bound for the id (a map's, say), or null.</summary>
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
