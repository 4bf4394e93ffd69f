// Stand-in for the Unity engine (not Unity's code): a rect transform added to a game object (a UI element) takes
// the place of its transform, as in Unity, where the two are one component.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		private void ReplaceTransform(RectTransform rectTransform)
		{
			if (rectTransform == null || _transform == null)
			{
				return;
			}
			rectTransform.TakePlaceOf(_transform);
			RemoveComponent(_transform);
			_transform = rectTransform;
		}
	}
}
