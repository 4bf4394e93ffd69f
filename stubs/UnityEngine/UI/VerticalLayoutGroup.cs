// Stand-in for the Unity engine (not Unity's code): a layout of children in a column.
namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
