namespace Prisaro.Type
{
	/// <summary>
	/// Items and currencies given together, by its id.
	/// </summary>
	public class ItemPack
	{
		public uint itemPackId;
	}
}
