namespace Ownion.Model
{
	/// <summary>
	/// A model holds state; its context resets and destroys it.
	/// </summary>
	public interface IModel
	{
		void Reset();
		void Destroy();
	}
}
