namespace UIManager
{
	public enum CloseSourceEnum
	{
		None,
		Button
	}
}
