using UnityEngine;

namespace QuestTool.Scenaries
{
	public class Obstacle
	{
		public Vector3 position;
		public Quaternion rotation;
		public string prefab;
		public float yOffset;
		public int level;
		public int psMask;
	}
}
