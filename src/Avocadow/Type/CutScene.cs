using System.Collections.Generic;
using Fentanor.Type;

namespace Avocadow.Type
{
	public class CutScene
	{
		private List<CutSceneKey> _cutSceneKeys = new List<CutSceneKey>();
		private bool _interpolatePosition = true;

		public List<CutSceneKey> cutSceneKeys
		{
			get { return _cutSceneKeys; }
		}

		public bool interpolatePosition
		{
			get { return _interpolatePosition; }
			set { _interpolatePosition = value; }
		}

		public float duration
		{
			get { return _cutSceneKeys.Count > 0 ? _cutSceneKeys[_cutSceneKeys.Count - 1].time : 0f; }
		}
	}
}
