namespace Prisaro.Type
{
	/// <summary>
	/// A trainer that trains a horse.
	/// </summary>
	public class Trainer
	{
	}
}
