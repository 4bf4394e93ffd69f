namespace Assets.Source.Type.Enum
{
	/// <summary>
	/// The maps of the world, by the id the server gives them.
	/// </summary>
	public enum MapEnum
	{
		TUTORIAL,
		COAST
	}
}
