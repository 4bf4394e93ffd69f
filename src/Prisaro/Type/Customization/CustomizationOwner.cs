namespace Prisaro.Type.Customization
{
	/// <summary>
	/// Who wears customization items: the rider or a horse.
	/// </summary>
	public class CustomizationOwner
	{
	}
}
