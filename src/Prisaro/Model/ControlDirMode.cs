namespace Prisaro.Model
{
	/// <summary>
	/// How the player steers: MODE_0, the plain controls; ACTIVE, the touch stick steers (its trail is shown).
	/// Quests switch it.
	/// </summary>
	public enum ControlDirMode
	{
		MODE_0,
		ACTIVE
	}
}
