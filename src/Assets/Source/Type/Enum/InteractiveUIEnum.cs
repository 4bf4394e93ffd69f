namespace Assets.Source.Type.Enum
{
	public enum InteractiveUIEnum
	{
		NONE,
		DEACTIVATE,
		SPEED_UP_BUTTON,
		SPEED_DOWN_BUTTON,
		TRANSITION_SCREEN_CANVAS_LOCKER
	}
}
