using UnityEngine;

namespace Assets.Source.View.Map
{
	public class MapIconView : MonoBehaviour
	{
		public UnityEngine.UI.Button button;

		protected virtual void Awake()
		{
			if (button == null)
			{
				button = GetComponent<UnityEngine.UI.Button>();
			}
		}

		public void ActiveMapMode()
		{
		}
	}
}
