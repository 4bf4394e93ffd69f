using UnityEngine;

namespace Assets.Source.View.Map
{
	public class MapIconView : MonoBehaviour
	{
		public UnityEngine.UI.Button button;

		private bool _mapMode;

		public bool mapMode
		{
			get { return _mapMode; }
		}

		public void ActiveMapMode()
		{
			_mapMode = true;
		}
	}
}
