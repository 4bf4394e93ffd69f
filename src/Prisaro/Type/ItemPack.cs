namespace Prisaro.Type
{
	/// <summary>
	/// Items and currencies given together.
	/// </summary>
	public class ItemPack
	{
	}
}
