using UnityEngine;

namespace Assets.Source.Type.Scenario
{
	public class MirrorRay
	{
		public Quaternion orientation;
		public float distance;
	}
}
