/*
 * Turns the player's jump-state changes into three outputs. Index 0 fires when a jump is prepared,
 * index 1 when that prompt is hidden, and index 2 when a jump finishes back at IDLE. _isShowing
 * and _isJumping stop hide and jump signals from firing without a matching show or jump.
 * triggerOnce is off by default, so the node keeps listening after a jump unless it is set.
 */
using Assets.Source.Service;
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
	public class WatchJumpScenarioNode : ScenarioNode
	{
		private PlayerModel _playerModel;
		private AbstractQuest _quest;

		private bool _isShowing;
		private bool _isJumping;

		private int _nodeId = -1;

		public bool triggerOnce {get; set;}

		public WatchJumpScenarioNode()
		{
			triggerOnce = false;
			_scenarioType = ScenarioType.WATCH_JUMP;
		}
		
		public static Nodable Create()
		{
			WatchJumpScenarioNode decorator = new WatchJumpScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.WatchJump;
			return n;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_playerModel = service.GetModel<PlayerModel>();

			_nodeId = nodeId;
			_quest = quest;

			_playerModel.playerJumpStateChanged.Bind(PlayerJumpStateChangedHandler);
		}

		/// <summary>
		/// The sequence PREPARE, JUMP, IDLE gives outputs 0, 1 and 2. PREPARE, CLICK, IDLE gives
		/// only 0 and 1, since no JUMP set _isJumping.
		/// </summary>
		void PlayerJumpStateChangedHandler(Prisaro.Type.PlayerJumpStateEnum state)
		{
			if(state == Prisaro.Type.PlayerJumpStateEnum.PREPARE)
			{
				HandleShow();
			}
			else if(state == Prisaro.Type.PlayerJumpStateEnum.CLICK)
			{
				HandleHide();
			}
			else if(state == Prisaro.Type.PlayerJumpStateEnum.JUMP)
			{
				_isJumping = true;
				HandleHide();
			}
			else if(state == Prisaro.Type.PlayerJumpStateEnum.IDLE)
			{
				// Hide runs before the jump check, so index 1, if still due, is signalled before
				// index 2.
				HandleHide();
				HandleJump();
			}
		}

		void HandleShow()
		{
			_isShowing = true;
			actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
		}

		void HandleHide()
		{
			if(_isShowing)
			{
				_isShowing = false;
				actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
			}
		}

		void HandleJump()
		{
			if(_isJumping)
			{
				_isJumping = false;
				actionTerminate.Execute(new Tuple<int, int>(2, _nodeId));
				if(triggerOnce)
				{
					Clean(_quest);
				}
			}
		}

		public override void Clean (AbstractQuest quest)
		{
			if(_playerModel != null && _playerModel.playerJumpStateChanged.HasCallback(PlayerJumpStateChangedHandler))
			{
				_playerModel.playerJumpStateChanged.Unbind(PlayerJumpStateChangedHandler);
			}
		}
	}
}
