using System.Collections.Generic;
using UnityEngine;

namespace QuestTool.Scenaries
{
	public class HiddenCollectible
	{
		public int lastCollect = -1;
		public List<Vector3> positions = new List<Vector3>();
		public List<int> uid = new List<int>();
		public int numCollected;

		public int GetLastCollected()
		{
			return lastCollect;
		}
	}
}
