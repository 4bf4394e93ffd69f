namespace Assets.Source.Type.Enum
{
	public enum CustomPlaceEnum
	{
		NONE,
		PADDOCK,
		PANORAMA,
		MDSM
	}
}
