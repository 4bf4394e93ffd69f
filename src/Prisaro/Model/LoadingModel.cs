using System.Collections.Generic;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The loading screen: shown from the start until all is loaded, and again while a source loads; each source
	/// says when it starts and when it is done; allObjectLoaded tells when all is loaded.
	/// </summary>
	public class LoadingModel : IModel
	{
		private List<object> _sources = new List<object>();
		private bool _allLoaded;
		private Signal<bool> _allObjectLoaded = new Signal<bool>();

		public bool isLoading
		{
			get { return !_allLoaded; }
		}

		/// <summary>True while a source has not said it is done.</summary>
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
