namespace Prisaro.Type
{
	/// <summary>
	/// A color an item comes in: the item of that color.
	/// </summary>
	public class ColorVariant
	{
		public uint itemId;
	}
}
