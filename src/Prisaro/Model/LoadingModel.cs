using System.Collections.Generic;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// What is loading behind the loading screen: each source says when it starts and when it is done;
	/// allObjectLoaded tells when all is loaded.
	/// </summary>
	public class LoadingModel : IModel
	{
		private List<object> _sources = new List<object>();
		private Signal<bool> _allObjectLoaded = new Signal<bool>();

		public bool isLoading
		{
			get { return _sources.Count > 0; }
		}

		public Signal<bool> allObjectLoaded
		{
			get { return _allObjectLoaded; }
		}

		public void StartLoading(object source)
		{
			if (!_sources.Contains(source))
			{
				_sources.Add(source);
			}
		}

		public void EndLoading(object source)
		{
			_sources.Remove(source);
		}

		public void Reset()
		{
			_sources.Clear();
		}

		public void Destroy()
		{
			_sources.Clear();
			_allObjectLoaded.Dispose();
		}
	}
}
