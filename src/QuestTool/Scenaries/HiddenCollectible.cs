using System.Collections.Generic;
using UnityEngine;

namespace QuestTool.Scenaries
{
	public class HiddenCollectible : IScenary
	{
		public int groupId;
		public string marker;
		public string prefab;
		public int respawnTime;
		public int lootTableId;
		public List<Vector3> positions = new List<Vector3>();
		public List<int> uid = new List<int>();
		public List<int> lastCollect = new List<int>();
		public int numCollected;

		public int NumGrabLeft()
		{
			return positions.Count - numCollected;
		}

		public void GrabOne()
		{
			numCollected++;
		}

		public Vector3 ComputeCenter()
		{
			Vector3 center = Vector3.zero;
			for (int i = 0; i < positions.Count; i++)
			{
				center += positions[i];
			}
			return positions.Count > 0 ? center / positions.Count : center;
		}

		public int GetLastCollected()
		{
			int last = -1;
			int lastTime = 0;
			for (int i = 0; i < lastCollect.Count; i++)
			{
				if (lastCollect[i] > lastTime)
				{
					lastTime = lastCollect[i];
					last = uid[i];
				}
			}
			return last;
		}
	}
}
