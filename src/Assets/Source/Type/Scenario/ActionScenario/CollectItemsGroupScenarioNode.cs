/*
 * Runs a collection round. Execute spawns a new agent whose reactive behaviour handles collecting
 * items over the terrain and raises a signal for each item collected. Every item fires terminate
 * index 1, and when the count reaches the zone's item count, index 2 fires as well. Execute also
 * publishes the target count through assignIntValue index 0. Clean releases the feedback object,
 * disposes the signal and removes the spawned agent from its environment, so it relies on fields
 * that Execute sets.
 */
using System;

using UnityEngine;

using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;

using QuestTool.Scenario;
using QuestTool.Type.FSM;
using QuestTool.Type;

using Assets.Source.AiScript;
using QuestToolEditor.Type;
using Prisaro.Model;
using Assets.Source.Service;

using Signal;

using QuestTool.Enum;
using Ownion.Context;
using Avocadow.Type;
using Avocadow.NodalEditor;

namespace Assets.Source.Type.Scenario.ActionScenario
{
	public class CollectItemsGroupScenarioNode : ScenarioNode
	{
		public string feedback 
		{
			get;
		 	set;
		}


		public string coin 
		{
			get;
			set;
		}


		public CollectZone collectZone 
		{
			get;
			set;
		}


		private PlayerModel _playerModel;


		private Agent _agent;


		private GameObject _feedback;


		private Agent _collecter;


		private AssetPoolService _assetPoolService;


		private int _nodeId = -1;


		/// <summary>
		/// Handed to the collecting behaviour, which raises it. ItemCollectedHandler is bound to it
		/// in Execute.
		/// </summary>
		private Signal<int> _itemCollected = new Signal<int>();
		private int _currentPoints = -1;
		private int _victoryPoints = -1;

		private int _collecterId = -1;


		public CollectItemsGroupScenarioNode()
		{
			this.coin = null;
			this.collectZone = new CollectZone();


			this._scenarioType = ScenarioType.COLLECT_GROUP;
		}


		public static Nodable Create()
		{
			CollectItemsGroupScenarioNode decorated = new CollectItemsGroupScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 33;

			return n;
		}


		/// <summary>
		/// Every entry id writes the collector id, since the node has no other int input.
		/// </summary>
		public override void SetInt(int entryId, int value)
		{
			_collecterId = value;
		}


		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			MapModel mapModel = service.GetModel<MapModel>();

			_assetPoolService = service.GetService<AssetPoolService>();

			_playerModel = service.GetModel<PlayerModel>();

			_collecter = _playerModel.environment.GetAgentById((uint)_collecterId);


			this._nodeId = nodeId;


			// The goal is fixed from collectZone.numItems at Execute time, and counting restarts
			// at 0 on each Execute.
			_victoryPoints = this.collectZone.numItems;
			_currentPoints = 0;


			_agent = new Agent();

			_feedback = _assetPoolService.LoadGameObject(this.feedback);

			_feedback.transform.SetParent(service.root.transform, false);

			_agent.AddModule<ReactiveModule>(
				new ReactiveModule().AddBehavior(
					new CollectItemsOnGridBehaviour(collectZone, 
						_collecter, 
						service.root.transform, 
						mapModel.terrain, 
						_itemCollected, 
						_feedback, 
						coin)));


			_itemCollected.Bind(ItemCollectedHandler);


			_playerModel.environment.AddAgent(_agent);


			assignIntValue.Execute (new Tuple<int, int, int> (0, nodeId, _victoryPoints));
		}


		private void ItemCollectedHandler(int numItemCollected)
		{
			_currentPoints++;


			// Index 1 fires before the goal check, so the last item fires index 1 and then index
			// 2. With numItems 3, the third call raises the count to 3 and fires both.
			this.actionTerminate.Execute(new Tuple<int,int>(1, _nodeId));

			if (_currentPoints == _victoryPoints)
			{
				AllItemCollected();
			}
		}


		private void AllItemCollected()
		{
			this.actionTerminate.Execute (new Tuple<int, int> (2, _nodeId));
		}


		public override void Clean(AbstractQuest quest)
		{
			// The feedback object goes back to the asset pool under its prefab name, then the
			// signal is disposed so no further item handler calls arrive.
			_assetPoolService.DestroyAsset(feedback, _feedback, false);

			_itemCollected.Dispose();

			if(_agent.environment != null)
			{
				_agent.environment.RemoveAgent(_agent);
			}
		}
	}
}
