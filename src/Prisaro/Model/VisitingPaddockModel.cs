using Prisaro.Interface;
using Signal;

namespace Prisaro.Model
{
	public partial class VisitingPaddockModel : HorsesModel, IWishListModel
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
