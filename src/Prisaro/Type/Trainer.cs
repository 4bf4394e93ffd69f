namespace Prisaro.Type
{
	/// <summary>
	/// A trainer that trains a horse: trainingId is the id of the training it runs.
	/// </summary>
	public class Trainer
	{
		public int trainingId;
	}
}
