namespace Ownion.Model
{
	public interface IModel
	{
		void Reset();
		void Destroy();
	}
}
