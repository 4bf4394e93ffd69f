using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class NpcModel : IModel
	{
		private bool _active = true;
		private Signal<bool> _activeChanged = new Signal<bool>();
		private Signal<bool> _requestAnswered = new Signal<bool>();

		public bool active
		{
			get { return _active; }
			set
			{
				_active = value;
				_activeChanged.Execute(value);
			}
		}

		public Signal<bool> activeChanged
		{
			get { return _activeChanged; }
		}

		public Signal<bool> requestAnswered
		{
			get { return _requestAnswered; }
		}

		public void AnswerRequest(bool accepted)
		{
			_requestAnswered.Execute(accepted);
		}

		public void Reset()
		{
			_active = true;
		}

		public void Destroy()
		{
			_activeChanged.Dispose();
			_requestAnswered.Dispose();
		}
	}
}
