namespace Prisaro.Type
{
	public class DivineFamily
	{
		public uint uniqueID;
	}
}
