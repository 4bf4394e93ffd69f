using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The horses of another player's paddock being visited; paddockVisited tells the visited player's id.
	/// </summary>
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
