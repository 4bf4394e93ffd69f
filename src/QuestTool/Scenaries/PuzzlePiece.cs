using UnityEngine;

namespace QuestTool.Scenaries
{
	public class PuzzlePiece
	{
		public uint uid;
		public Vector3 position;
		public string prefab;
		public string name;
		public int mapId;
	}
}
