using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
	public class Mirror
	{
		public Vector3 position;
		public Quaternion rotation;
		public string prefab;
		public bool isEmitter;
		public List<MirrorRay> rays = new List<MirrorRay>();
	}
}
