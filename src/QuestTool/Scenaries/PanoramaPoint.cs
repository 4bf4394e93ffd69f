using UnityEngine;

namespace QuestTool.Scenaries
{
	public class PanoramaPoint
	{
		public uint uid;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public string name;
		public int questDependencyId;
		public string marker;
		public bool enabled = true;
		public int cutSceneId = -1;
		public int stampMask;
	}
}
