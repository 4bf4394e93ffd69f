namespace Assets.Source.View.Map
{
	public class ExitIconView : MapIconView
	{
	}
}
