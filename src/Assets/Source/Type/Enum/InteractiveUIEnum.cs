namespace Assets.Source.Type.Enum
{
	/// <summary>
	/// The parts of the UI that quests lock, highlight or activate.
	/// </summary>
	public enum InteractiveUIEnum
	{
		NONE,
		DEACTIVATE,
		SPEED_UP_BUTTON,
		SPEED_DOWN_BUTTON,
		TRANSITION_SCREEN_CANVAS_LOCKER
	}
}
