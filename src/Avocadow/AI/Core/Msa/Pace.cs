namespace Avocadow.AI.Core.Msa
{
	public class Pace
	{
		private int _paceId;

		public Pace(int paceId)
		{
			_paceId = paceId;
		}

		public int paceId
		{
			get { return _paceId; }
		}
	}
}
