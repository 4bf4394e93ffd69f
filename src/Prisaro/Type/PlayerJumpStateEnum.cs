namespace Prisaro.Type
{
	/// <summary>
	/// The steps of a jump over an obstacle.
	/// </summary>
	public enum PlayerJumpStateEnum
	{
		NONE,
		IDLE,
		PREPARE,
		CLICK,
		JUMP,
		GROUND
	}
}
