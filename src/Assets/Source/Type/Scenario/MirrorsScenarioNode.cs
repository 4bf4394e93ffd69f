using System.Collections.Generic;
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
	public class MirrorsScenarioNode : ScenarioNode
	{
		public List<Mirror> mirrors = new List<Mirror>();
		public string actorKey;
		public int numMirror;

		public MirrorsScenarioNode()
		{
			_scenarioType = ScenarioType.MIRRORS;
		}

		public static Nodable Create()
		{
			MirrorsScenarioNode node = new MirrorsScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.MIRRORS;
			return nodable;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			AssetPoolService assetPool = service.GetService<AssetPoolService>();
			for (int i = 0; i < mirrors.Count; i++)
			{
				string key = actorKey + i;
				GameObject instance = assetPool.LoadGameObject(mirrors[i].prefab);
				instance.transform.position = mirrors[i].position;
				instance.transform.rotation = mirrors[i].rotation;
				service.keyToActor[key] = instance;
				service.keyToPrefabName[key] = mirrors[i].prefab;
			}
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
