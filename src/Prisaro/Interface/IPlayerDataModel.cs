namespace Prisaro.Interface
{
	/// <summary>
	/// A model that holds the player's game data, emptied when the account is reset.
	/// </summary>
	public interface IPlayerDataModel
	{
		void ResetGameData();
	}
}
