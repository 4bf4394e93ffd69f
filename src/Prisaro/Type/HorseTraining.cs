namespace Prisaro.Type
{
	/// <summary>
	/// A training of a horse by a trainer: trainingType is the stat it trains (a HorseStatEnum value).
	/// </summary>
	public class HorseTraining
	{
		public int trainingType;
	}
}
