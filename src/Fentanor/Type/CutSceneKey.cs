using UnityEngine;

namespace Fentanor.Type
{
	public class CutSceneKey
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public float time;
		public float tangent;
	}
}
