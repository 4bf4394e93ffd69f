using UnityEngine.UI;

namespace Assets.Source.View.Map
{
	public interface IIconView
	{
		Image Icon();
	}
}
