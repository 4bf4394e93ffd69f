// Stand-in for the Unity engine (not Unity's code): a layout of children in a row.
namespace UnityEngine.UI
{
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
