namespace Prisaro.Type
{
	public class DivineFamily
	{
		private uint _uniqueID;

		public DivineFamily(uint uniqueID)
		{
			_uniqueID = uniqueID;
		}

		public uint uniqueID
		{
			get { return _uniqueID; }
		}
	}
}
