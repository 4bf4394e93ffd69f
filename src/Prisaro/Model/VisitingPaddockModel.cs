using Signal;

namespace Prisaro.Model
{
	public class VisitingPaddockModel : HorsesModel
	{
		private Signal<int> _paddockVisited = new Signal<int>();

		public Signal<int> paddockVisited
		{
			get { return _paddockVisited; }
		}

		public override bool isVisitingScene
		{
			get { return true; }
		}

		public override void Destroy()
		{
			base.Destroy();
			_paddockVisited.Dispose();
		}
	}
}
