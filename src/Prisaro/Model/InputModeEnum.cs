namespace Prisaro.Model
{
	public enum InputModeEnum
	{
		GESTURE_DRAG = 6
	}
}
