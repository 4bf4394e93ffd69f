namespace Prisaro.Service
{
	public enum SfxSoundEnum
	{
		VALID,
		TRIGGER
	}
}
