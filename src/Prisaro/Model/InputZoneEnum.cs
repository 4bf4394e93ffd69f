namespace Prisaro.Model
{
	public enum InputZoneEnum
	{
		CAMERA,
		MAP,
		PADDOCK,
		STORE
	}
}
