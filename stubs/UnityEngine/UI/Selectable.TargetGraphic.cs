// Stand-in for the Unity engine (not Unity's code): the graphic a selectable tints.
namespace UnityEngine.UI
{
	public partial class Selectable
	{
		public Graphic targetGraphic;
	}
}
