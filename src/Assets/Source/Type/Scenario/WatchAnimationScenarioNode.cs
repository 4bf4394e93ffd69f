/*
 * Watches a named animation on an agent and signals output index 0 when it starts and index 1 when
 * it ends. The agent comes from the id set through SetInt, or from service.keyToAgent by actorKey
 * when no id was set. Each handler unbinds itself before signalling, so each output fires at most
 * once per Execute. Clean removes whichever binding remains.
 */
using Assets.Source.Service;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Ownion.Event;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool;
using System;

namespace Assets.Source.Type.Scenario
{
	public class WatchAnimationScenarioNode : ScenarioNode
	{
		private int _nodeId;

		private AnimationModule _animation;

		/// <summary>
		/// -1 means no id was given, which makes Execute look the agent up by actorKey.
		/// </summary>
		int _agentId = -1;

		public string actorKey { get; set; }
		public string animation { get; set; }

		public WatchAnimationScenarioNode()
		{
			actorKey = string.Empty;
			animation = string.Empty;
			_scenarioType = ScenarioType.WATCH_ANIMATION;
		}
		
		public static Nodable Create()
		{
			WatchAnimationScenarioNode decorator = new WatchAnimationScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.WatchAnimation;
			return n;
		}

		public override void SetInt (int entryId, int value)
		{
			// Only the ACTORKEY entry is stored; other entry ids are ignored.
			if(entryId == (int)WatchAnimationScenarioNodeInputEnum.ACTORKEY)
			{
				_agentId = value;
			}
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			var playerModel = service.GetModel<PlayerModel>();
			var agent = _agentId != -1 ? playerModel.environment.GetAgentById((uint)_agentId) : service.keyToAgent[actorKey];
			// If the agent or its animation module is missing, only a warning is logged; nothing
			// is bound and the node never signals.
			if(agent != null)
			{
				_animation = agent.GetModule<AnimationModule>();
				
				_nodeId = nodeId;
				
				if(_animation != null)
				{
					_animation.BindAnimationChanged(animation, AnimationStartedHandler);
					_animation.BindAnimationEnded(animation, AnimationEndedHandler);
				}
				else
				{
					UnityEngine.Debug.LogWarning("Can't find animation module in " + type);
				}
			}
			else
			{
				UnityEngine.Debug.LogWarning("Can't find agent in " + type);
			}
		}
		
		void AnimationStartedHandler(Tuple<UnityEngine.Animator,int> a)
		{
			_animation.UnbindAnimationChanged(animation, AnimationStartedHandler);
			actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
		}
		
		void AnimationEndedHandler(Tuple<UnityEngine.Animator,int> a)
		{
			_animation.UnbindAnimationEnded(animation, AnimationEndedHandler);
			actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
		}

		public override void Clean (AbstractQuest quest)
		{
			if(_animation != null && _animation.HasAnimationEnded(animation, AnimationEndedHandler))
			{
				_animation.UnbindAnimationEnded(animation, AnimationEndedHandler);
			}
			if(_animation != null && _animation.HasAnimationChanged(animation, AnimationStartedHandler))
			{
				_animation.UnbindAnimationChanged(animation, AnimationStartedHandler);
			}
		}
	}
}
