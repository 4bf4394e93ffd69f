using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// What the application shows (its state), the scene it runs and whether it has the focus.
	/// </summary>
	public class ApplicationModel : IModel
	{
		private ApplicationState _applicationState = ApplicationState.PRELOADING;
		private int _sceneId;
		private Signal<ApplicationState> _applicationStateChanged = new Signal<ApplicationState>();
		private Signal<bool> _applicationFocusChanged = new Signal<bool>();

		public ApplicationState applicationState
		{
			get { return _applicationState; }
			set
			{
				if (_applicationState != value)
				{
					_applicationState = value;
					_applicationStateChanged.Execute(value);
				}
			}
		}

		public int sceneId
		{
			get { return _sceneId; }
			set { _sceneId = value; }
		}

		public Signal<ApplicationState> applicationStateChanged
		{
			get { return _applicationStateChanged; }
		}

		public Signal<bool> applicationFocusChanged
		{
			get { return _applicationFocusChanged; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_applicationStateChanged.Dispose();
			_applicationFocusChanged.Dispose();
		}
	}
}
