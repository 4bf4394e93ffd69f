namespace Ownion.Model
{
	public interface IAwaitedModel : IModel
	{
		bool ready { get; }
	}
}
