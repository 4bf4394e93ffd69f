namespace Prisaro.Service
{
	public enum MusicEnum
	{
	}
}
