namespace Prisaro.Model
{
	public enum ControlDirMode
	{
		MODE_0,
		ACTIVE
	}
}
