namespace Prisaro.Service
{
	/// <summary>
	/// The sound effects the MusicService plays.
	/// </summary>
	public enum SfxSoundEnum
	{
		VALID,
		TRIGGER
	}
}
