using System.Collections.Generic;
using Ownion.Model;

namespace Ownion.Context
{
	/// <summary>
	/// Keeps the models bound as singletons from one context to the next, until they are reset.
	/// </summary>
	public class ContextHandler
	{
		private static readonly ContextHandler _instance = new ContextHandler();
		private readonly Dictionary<System.Type, IModel> _singletons = new Dictionary<System.Type, IModel>();

		public static ContextHandler GetInstance()
		{
			return _instance;
		}

		internal Dictionary<System.Type, IModel> singletons
		{
			get { return _singletons; }
		}

		/// <summary>Forgets the singleton models: the next context that binds one makes it anew.</summary>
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
