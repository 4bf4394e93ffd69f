/*
 * Watches movement and signals output index 0 when a condition is met, in one of three modes
 * chosen by watchSpeed. The modes are: crossing a speed threshold on the agent's locomotion
 * module, the locomotion pace switching to paceId, or the player model's speed index equalling
 * paceId. With triggerOnce, on by default, each handler calls Clean after signalling. Clean
 * unbinds the callback of the mode that watchSpeed selects.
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
	public class WatchSpeedScenarioNode : ScenarioNode
	{
		private int _nodeId;
		private int _agentId;
		
		private LocomotionModule _locomotion;

		private AbstractQuest _quest;

		PlayerModel _playerModel;

		public WatchSpeedMethodEnum watchSpeed { get; set; }
		public int paceId { get; set; }
		public float speed { get; set; }
		public bool triggerOnce {get; set;}

		public WatchSpeedScenarioNode()
		{
			watchSpeed = WatchSpeedMethodEnum.PACE;
			paceId = 0;
			speed = 0;
			triggerOnce = true;
			_scenarioType = ScenarioType.WATCH_SPEED;
		}
		
		public static Nodable Create()
		{
			WatchSpeedScenarioNode decorator = new WatchSpeedScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.WatchSpeed;
			return n;
		}

		public override void SetInt (int entryId, int value)
		{
			// Only the ACTORKEY entry sets the agent id; other entry ids are ignored.
			if(entryId == (int)WatchSpeedScenarioNodeInputEnum.ACTORKEY)
			{
				_agentId = value;
			}
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_playerModel = service.GetModel<PlayerModel>();
			var agent = _agentId != -1 ? _playerModel.environment.GetAgentById((uint)_agentId) : null;

			_nodeId = nodeId;
			_quest = quest;

			// Without an agent that has a locomotion module nothing is bound, even for the mode
			// that listens on the player model.
			if(agent != null)
			{
				_locomotion = agent.GetModule<LocomotionModule>();
				if(_locomotion != null)
				{
					if(watchSpeed == WatchSpeedMethodEnum.SPEED)
					{
						_locomotion.Bind(speed, LocomotionSpeedTriggerHandler);
					}
					else if (watchSpeed == WatchSpeedMethodEnum.PACE)
					{
						_locomotion.paceIdChanged.Bind(PaceIdChangedHandler);
					}
					else
					{
						// Every mode other than SPEED and PACE lands here; Clean unbinds this
						// callback only under THEORIC_PACE.
						_playerModel.speedIndexChanged.Bind(SpeedIndexChanged);
					}
				}
			}
		}

		public void SpeedIndexChanged (int speedIndex)
		{
			// Compares _playerModel.speedIndex, not the speedIndex argument, with paceId.
			if(_playerModel.speedIndex == paceId)
			{
				actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
				if(triggerOnce)
				{
					Clean(_quest);
				}
			}
		}

		public void LocomotionSpeedTriggerHandler(LocomotionModule locomotion)
		{
			actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
			if(triggerOnce)
			{
				Clean(_quest);
			}
		}

		public void PaceIdChangedHandler(Pace pace)
		{
			// Pace changes to other ids are ignored and leave the handler bound.
			if(pace.paceId == paceId)
			{
				actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
				if(triggerOnce)
				{
					Clean(_quest);
				}
			}
		}

		public override void Clean (AbstractQuest quest)
		{
			if(_locomotion != null)
			{
				if(watchSpeed == WatchSpeedMethodEnum.PACE && _locomotion.paceIdChanged.HasCallback(PaceIdChangedHandler))
				{
					_locomotion.paceIdChanged.Unbind(PaceIdChangedHandler);
				}
				
				if(watchSpeed == WatchSpeedMethodEnum.SPEED && _locomotion.HasSpeedCallback(speed, LocomotionSpeedTriggerHandler))
				{
					_locomotion.Unbind(speed, LocomotionSpeedTriggerHandler);
				}
			}

			if(_playerModel != null && watchSpeed == WatchSpeedMethodEnum.THEORIC_PACE && _playerModel.speedIndexChanged.HasCallback(SpeedIndexChanged))
			{
				_playerModel.speedIndexChanged.Unbind(SpeedIndexChanged);
			} 
		}
	}
}
