using Assets.Source.Type.Enum.Quest;
using UnityEngine;

namespace QuestTool.Type
{
	public class StoryQuest : AbstractQuest
	{
		private int _mainQuestId;
		private bool _mandatoryQuest;
		private int _activityMask;
		private bool _autoDisplay;
		private bool _autoStart;
		private int _popups;
		private bool _leaveMapEnable;
		private bool _interruption;
		private float _interruptionTime;
		private Vector3 _interruptionZone;
		private float _interruptionZoneRadius;
		private QuestSyncEnum _synchronized;
		private bool _teleportEnable;

		public int mainQuestId
		{
			get { return _mainQuestId; }
			set { _mainQuestId = value; }
		}

		public bool mandatoryQuest
		{
			get { return _mandatoryQuest; }
			set { _mandatoryQuest = value; }
		}

		public int activityMask
		{
			get { return _activityMask; }
			set { _activityMask = value; }
		}

		public bool autoDisplay
		{
			get { return _autoDisplay; }
			set { _autoDisplay = value; }
		}

		public bool autoStart
		{
			get { return _autoStart; }
			set { _autoStart = value; }
		}

		public int popups
		{
			get { return _popups; }
			set { _popups = value; }
		}

		public bool leaveMapEnable
		{
			get { return _leaveMapEnable; }
			set { _leaveMapEnable = value; }
		}

		public bool interruption
		{
			get { return _interruption; }
			set { _interruption = value; }
		}

		public float interruptionTime
		{
			get { return _interruptionTime; }
			set { _interruptionTime = value; }
		}

		public Vector3 interruptionZone
		{
			get { return _interruptionZone; }
			set { _interruptionZone = value; }
		}

		public float interruptionZoneRadius
		{
			get { return _interruptionZoneRadius; }
			set { _interruptionZoneRadius = value; }
		}

		public QuestSyncEnum synchronized
		{
			get { return _synchronized; }
			set { _synchronized = value; }
		}

		public bool teleportEnable
		{
			get { return _teleportEnable; }
			set { _teleportEnable = value; }
		}
	}
}
