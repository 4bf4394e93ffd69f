using System.Collections.Generic;
using QuestTool.Enum;
using UnityEngine;

namespace QuestTool.Scenaries
{
	public class StampGate
	{
		public bool box;
		public Vector3 position;
		public Quaternion orientation;
		public Vector3 size;
		public List<Vector3> points = new List<Vector3>();
		public PersonalityStampEnum stampMask;
	}
}
