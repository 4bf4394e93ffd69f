using Signal;

namespace Ownion.Model
{
	public abstract class AbstractStateModel : IModel
	{
		private ModelState _state = ModelState.NOT_INITIALIZED;
		private Signal<ModelState> _stateChanged = new Signal<ModelState>();

		public ModelState state
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					_state = value;
					_stateChanged.Execute(value);
				}
			}
		}

		public Signal<ModelState> stateChanged
		{
			get { return _stateChanged; }
		}

		public virtual void Reset()
		{
		}

		public virtual void Destroy()
		{
			_stateChanged.Dispose();
		}
	}
}
