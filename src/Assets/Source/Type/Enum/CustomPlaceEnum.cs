namespace Assets.Source.Type.Enum
{
	/// <summary>
	/// The places of a map that are not quests.
	/// </summary>
	public enum CustomPlaceEnum
	{
		NONE,
		PADDOCK,
		PANORAMA,
		MDSM
	}
}
