namespace UIManager
{
	public enum UniqueRectTransformsUIPart
	{
		ARROW,
		INFO,
		HALO
	}
}
