using Assets.Source.Type.Enum;
using QuestTool.Enum;
using UnityEngine;

namespace Assets.Source.Type.Quest
{
	public class QuestDependency
	{
		public QuestDependencyType mode;
		public int questId;
		public string name;
		public QuestState questState;
		public InteractiveUIEnum preUI;
		public InteractiveUIEnum postUI;
		public UIDependencyUpdateMode uiActivateMode;
		public int mapId;
		public Vector3 position;
		public Quaternion rotation;
		public string preQuestPrefab;
		public string postQuestPrefab;
		public bool applyTerrain;
	}
}
