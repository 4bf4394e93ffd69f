using UnityEngine;

namespace QuestTool.Type
{
	public class CollectZone
	{
		public Vector3 position;
		public float catchRadius;
		public float cellSize;
		public float minDist;
		public float maxDist;
		public int numItems;
		public int width;
		public int height;
		public bool manhattan;
		public bool topLeft;
		public bool topRight;
		public bool bottomLeft;
		public bool bottomRight;
	}
}
