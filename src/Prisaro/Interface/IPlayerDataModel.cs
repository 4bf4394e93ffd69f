namespace Prisaro.Interface
{
	public interface IPlayerDataModel
	{
		void ResetGameData();
	}
}
