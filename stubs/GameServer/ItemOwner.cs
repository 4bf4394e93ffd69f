// Stand-in for the game's server (not its code): whose gear an item is.
namespace GameServer
{
	public enum ItemOwner
	{
		RIDER,
		HORSE,
		NONE
	}
}
