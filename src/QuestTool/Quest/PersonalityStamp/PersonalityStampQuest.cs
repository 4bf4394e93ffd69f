using QuestTool.Enum;
using QuestTool.Type;
using UnityEngine;

namespace QuestTool.Quest.PersonalityStamp
{
	public class PersonalityStampQuest : AbstractQuest
	{
		private PersonalityStampEnum _stamp;
		private int _softCost;
		private float _zoneSize;
		private Vector3 _zonePosition;

		public PersonalityStampEnum stamp
		{
			get { return _stamp; }
			set { _stamp = value; }
		}

		public int softCost
		{
			get { return _softCost; }
			set { _softCost = value; }
		}

		public float zoneSize
		{
			get { return _zoneSize; }
			set { _zoneSize = value; }
		}

		public Vector3 zonePosition
		{
			get { return _zonePosition; }
			set { _zonePosition = value; }
		}
	}
}
