using Ownion.Model;

namespace Prisaro.Model
{
	public class NpcModel : IModel
	{
		private bool _active = true;

		public bool active
		{
			get { return _active; }
			set { _active = value; }
		}

		public void Reset()
		{
			_active = true;
		}

		public void Destroy()
		{
		}
	}
}
