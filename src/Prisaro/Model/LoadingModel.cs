using System.Collections.Generic;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class LoadingModel : IModel
	{
		private List<object> _sources = new List<object>();
		private bool _allLoaded;
		private Signal<bool> _allObjectLoaded = new Signal<bool>();

		public bool isLoading
		{
			get { return !_allLoaded; }
		}

		public bool hasPendingSource
		{
			get { return _sources.Count > 0; }
		}

		public Signal<bool> allObjectLoaded
		{
			get { return _allObjectLoaded; }
		}

		public void StartLoading(object source)
		{
			_allLoaded = false;
			if (!_sources.Contains(source))
			{
				_sources.Add(source);
			}
		}

		public void EndLoading(object source)
		{
			_sources.Remove(source);
		}

		public void AllLoaded()
		{
			_allLoaded = true;
			_allObjectLoaded.Execute(true);
		}

		public void Reset()
		{
			_sources.Clear();
			_allLoaded = false;
		}

		public void Destroy()
		{
			_sources.Clear();
			_allObjectLoaded.Dispose();
		}
	}
}
