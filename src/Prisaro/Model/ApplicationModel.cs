using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class ApplicationModel : IModel
	{
		private ApplicationState _applicationState = ApplicationState.PRELOADING;
		private int _sceneId;
		private int _visitedPlayerId = -1;
		private Signal<ApplicationState> _applicationStateChanged = new Signal<ApplicationState>();
		private Signal<bool> _applicationFocusChanged = new Signal<bool>();
		private ControlDirMode _controlDirMode = ControlDirMode.MODE_0;
		private Signal<ControlDirMode> _controlDirModeChanged = new Signal<ControlDirMode>();
		private ControlMode _controlMode = ControlMode.MODE_0;
		private Signal<ControlMode> _controlModeChanged = new Signal<ControlMode>();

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

		public int visitedPlayerId
		{
			get { return _visitedPlayerId; }
			set { _visitedPlayerId = value; }
		}

		public ControlDirMode controlDirMode
		{
			get { return _controlDirMode; }
			set
			{
				if (_controlDirMode != value)
				{
					_controlDirMode = value;
					_controlDirModeChanged.Execute(value);
				}
			}
		}

		public ControlMode controlMode
		{
			get { return _controlMode; }
		}

		public Signal<ControlMode> controlModeChanged
		{
			get { return _controlModeChanged; }
		}

		public Signal<ApplicationState> applicationStateChanged
		{
			get { return _applicationStateChanged; }
		}

		public Signal<bool> applicationFocusChanged
		{
			get { return _applicationFocusChanged; }
		}

		public Signal<ControlDirMode> controlDirModeChanged
		{
			get { return _controlDirModeChanged; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_applicationStateChanged.Dispose();
			_applicationFocusChanged.Dispose();
			_controlDirModeChanged.Dispose();
			_controlModeChanged.Dispose();
		}
	}
}
