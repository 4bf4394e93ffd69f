namespace Avocadow.NodalEditor
{
	public abstract class Nodable
	{
	}
}
