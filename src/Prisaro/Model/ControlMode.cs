namespace Prisaro.Model
{
	public enum ControlMode
	{
		MODE_0
	}
}
