namespace Prisaro.Service
{
	/// <summary>
	/// The musics the MusicService plays; scenarios name them by number.
	/// </summary>
	public enum MusicEnum
	{
	}
}
