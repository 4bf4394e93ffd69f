namespace Prisaro.Type
{
	/// <summary>
	/// A family of divine horses, known by its unique id.
	/// </summary>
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
