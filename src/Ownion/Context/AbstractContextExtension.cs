using Ownion.Controller;
using Ownion.EventDispatcher;
using Ownion.Model;
using Ownion.Service;

namespace Ownion.Context
{
	public abstract class AbstractContextExtension
	{
		private AbstractContext _context;

		internal void Plug(AbstractContext owner)
		{
			_context = owner;
			BindExtensionModels();
			BindExtensionControllers();
			BindExtensionServices();
		}

		public AbstractContext context
		{
			get { return _context; }
		}

		public virtual void BindExtensionModels()
		{
		}

		public virtual void BindExtensionControllers()
		{
		}

		public virtual void BindExtensionServices()
		{
		}

		public virtual void DispatchStartEvents(Dispatcher dispatcher)
		{
		}

		protected void BindModel<T>() where T : class, IModel, new()
		{
			_context.BindModel<T>();
		}

		protected void BindModelAsSingleton<T>() where T : class, IModel, new()
		{
			_context.BindModelAsSingleton<T>();
		}

		protected void BindDuplicate<T>(int id) where T : class, IModel, new()
		{
			_context.BindDuplicate<T>(id);
		}

		protected ControllerBinding BindController<T>(int eventId) where T : AbstractController, new()
		{
			return _context.BindController<T>(eventId);
		}

		protected void RegisterService(AbstractService service)
		{
			_context.RegisterService(service);
		}

		protected void RegisterService(AbstractService service, int id)
		{
			_context.RegisterService(service, id);
		}

		protected void RegisterServiceAsSingleton<T>() where T : AbstractService, new()
		{
			_context.RegisterServiceAsSingleton<T>();
		}
	}
}
