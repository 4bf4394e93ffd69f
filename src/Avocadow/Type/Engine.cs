namespace Avocadow.Type
{
	public class Engine
	{
	}
}
