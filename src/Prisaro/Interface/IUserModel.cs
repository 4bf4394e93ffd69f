namespace Prisaro.Interface
{
	public interface IUserModel
	{
		string GetPlayerName();
	}
}
