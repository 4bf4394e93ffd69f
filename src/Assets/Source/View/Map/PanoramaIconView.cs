namespace Assets.Source.View.Map
{
	public class PanoramaIconView : MapIconView
	{
	}
}
