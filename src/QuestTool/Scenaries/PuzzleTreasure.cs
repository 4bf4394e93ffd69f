using UnityEngine;

namespace QuestTool.Scenaries
{
	public class PuzzleTreasure
	{
		public uint uid;
		public Vector3 position;
		public string prefab;
		public string name;
		public int lootTableId;
	}
}
