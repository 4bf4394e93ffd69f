namespace Assets.Source.View.Map
{
	public class HiddenIconView : MapIconView
	{
	}
}
