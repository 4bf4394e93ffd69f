using System.Collections.Generic;
using Ownion.Model;

namespace Ownion.Context
{
	public class ContextHandler
	{
		private static readonly ContextHandler _instance = new ContextHandler();
		private readonly Dictionary<System.Type, IModel> _singletons = new Dictionary<System.Type, IModel>();

		public static ContextHandler GetInstance()
		{
			return _instance;
		}

		public AbstractContext CurrentContext
		{
			get { return AbstractContext.current; }
		}

		internal Dictionary<System.Type, IModel> singletons
		{
			get { return _singletons; }
		}

		public void ResetSingletonModel()
		{
			foreach (IModel model in _singletons.Values)
			{
				model.Reset();
			}
			_singletons.Clear();
		}
	}
}
