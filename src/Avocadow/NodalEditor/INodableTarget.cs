namespace Avocadow.NodalEditor
{
	public interface INodableTarget
	{
	}
}
