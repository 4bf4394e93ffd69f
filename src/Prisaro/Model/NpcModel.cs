using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class NpcModel : IModel
	{
		private bool _active = true;
		private Signal<bool> _requestAnswered = new Signal<bool>();

		public bool active
		{
			get { return _active; }
			set { _active = value; }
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
			_requestAnswered.Dispose();
		}
	}
}
