namespace Assets.Source.View.Map
{
	public class CustomPlaceIconView : MapIconView
	{
	}
}
