namespace Prisaro.Helper
{
	/// <summary>
	/// An identifier that may be missing.
	/// </summary>
	public class IdentifierWrapper
	{
	}
}
