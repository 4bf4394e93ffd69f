using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
	public class PlayActorAnimationScenarioNode : ScenarioNode
	{
		public string trigger;
		public string actor;

		public PlayActorAnimationScenarioNode()
		{
			_scenarioType = ScenarioType.PLAY_ANIMATION;
		}

		public static Nodable Create()
		{
			PlayActorAnimationScenarioNode node = new PlayActorAnimationScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.PLAY_ANIMATION;
			return nodable;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			if (service.keyToActor.ContainsKey(actor))
			{
				Animator animator = service.keyToActor[actor].GetComponent<Animator>();
				if (animator != null)
				{
					animator.SetTrigger(trigger);
				}
			}
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
