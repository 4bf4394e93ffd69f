namespace Prisaro.Model
{
	/// <summary>
	/// The kinds of input the game's zones register for with the input engine (its captureType). GESTURE_DRAG:
	/// a sideways swipe, the same kind the store's and the reminder's page swipes register with (6).
	/// </summary>
	public enum InputModeEnum
	{
		GESTURE_DRAG = 6
	}
}
