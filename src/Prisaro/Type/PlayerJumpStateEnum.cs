namespace Prisaro.Type
{
	public enum PlayerJumpStateEnum
	{
		NONE,
		IDLE,
		PREPARE,
		CLICK,
		JUMP
	}
}
