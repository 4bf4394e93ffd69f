/*
 * Spawns a keyed actor from a prefab, and when the prefab carries an AgentController, registers
 * its agent under the same key. Any actor or agent already stored under the key is destroyed or
 * removed first, so one key maps to one live instance. An optional map marker is created at the
 * spawn position and moved on each locomotion change. Terminate index 0 fires at once for plain
 * objects, or for controlled ones once their agent exists. Clean unbinds the handlers and removes
 * the marker, and it also runs when the agent leaves its environment.
 */
using System;

using UnityEngine;

using Avocadow.AI.Core.Msa;
using Avocadow.AI.Controller;
using Avocadow.AI.Core.Msa.Module;

using QuestTool.Scenario;
using QuestTool.Type.FSM;
using QuestTool.Type;

using QuestToolEditor.Type;
using Avocadow.Geometry;


using Prisaro.Model;
using Prisaro.Event;

using Assets.Source.Service;
using Assets.Source.View.Map;


using Ownion.Event;
using Ownion.Context;
using Avocadow.Type;
using Avocadow.NodalEditor;

namespace Assets.Source.Type.Scenario
{
	public class CreateActorScenarioNode : ScenarioNode
	{		
		public string prefab 
		{
			get;
			set;
		}


		public string marker 
		{
			get;
			set;
		}


		public float markerSize 
		{
			get;
			set;
		}


		public string key 
		{
			get;
			set;
		}


		public Vector3 position 
		{
			get;
			set;
		}


		public Quaternion rotation 
		{
			get;
			set;
		}


		public bool fitTerrain 
		{
			get;
			set;
		}

		public Vector3 euler
		{
			get;
			set;
		}


		private AgentController _agentController;


		private int _nodeId;


		/// <summary>
		/// -1 means no marker exists. Clean resets it after removal, so the marker is removed only
		/// once.
		/// </summary>
		private int _markerId = -1;


		private ScenarioService _service;


		private GameObject _markerInstance;


		private LocomotionModule _locomotionModule;


		private AbstractQuest _quest;


		private AssetPoolService _assetPool;

		public CreateActorScenarioNode()
		{
			this.prefab = string.Empty;

			this.marker = string.Empty;

			this.markerSize = 0;

			this.key = string.Empty;


			this.fitTerrain = true;

			this.position = Vector3.zero;

			this.rotation = Quaternion.identity;


			this._scenarioType = ScenarioType.CREATE_ACTOR;
		}


		public static Nodable Create()
		{
			CreateActorScenarioNode decorated = new CreateActorScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 7;

			return n;
		}


		/// <summary>
		/// Entry 0 sets the spawn position, and other ids are ignored.
		/// </summary>
		public override void SetVector3(int entryId, Vector3 value)
		{
			if(entryId == 0)
			{
				position = value;
			}
		}


		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel playerModel = service.GetModel<PlayerModel>();

			_assetPool = service.GetService<AssetPoolService>();


			// The old instance goes back to the pool under the prefab name recorded when it was
			// spawned.
			if(service.keyToActor.ContainsKey(key))
			{
				_assetPool.DestroyAsset(service.keyToPrefabName[key], service.keyToActor[key], false);
			}


			if(service.keyToAgent.ContainsKey(key))
			{
				playerModel.environment.RemoveAgent(service.keyToAgent[key]);

				service.keyToAgent.Remove(key);
			}


			GameObject instance = _assetPool.LoadGameObject(prefab);

			AgentController actor = instance.GetComponent<AgentController>();

			this._quest = quest;

			// The maps point at the new instance before the marker and agent setup, so later nodes
			// can find the object by key.
			service.keyToActor[key] = instance;

			service.keyToPrefabName[key] = prefab;

			this._service = service;


			instance.transform.SetParent(service.root.transform);


			// Position and rotation are assigned after parenting, so they are world values
			// whatever the root's transform is.
			instance.transform.position = position;

			instance.transform.rotation = rotation;


			// A null or empty marker name skips the marker and leaves _markerId at -1.
			if(marker != null && marker != string.Empty)
			{
				_markerId = MarkerIdProvider.GetNextMarkerId();

				_markerInstance = _assetPool.LoadGameObject(marker);

				// A size of 0 or less keeps the marker prefab's own size.
				if(markerSize > 0)
				{
					_markerInstance.GetComponent<RectTransform>().sizeDelta = new Vector2(markerSize, markerSize);
				}


				service.Dispatcher.Dispatch (new MapEvent (MapEvent.CREATE_MARKER, _markerId, IconViewEnum.QUEST_ASSISTANCE, _markerInstance, position));
			}


			// Without a controller, only the key is published, through assignStringValue index 1,
			// and no agent id is assigned.
			if(actor == null)
			{
				this.actionTerminate.Execute(new Tuple<int,int>(0, nodeId));
			
				this.assignStringValue.Execute(new Tuple<int,int, string>(1, nodeId, key));
			}
			else
			{
				this._agentController = actor;

				this._nodeId = nodeId;


				// If the controller has not created its agent yet, setup waits for agentCreated.
				// Otherwise it runs now, starting the controller first when the agent has no
				// environment.
				if(actor.agent == null)
				{
					actor.agentCreated.Bind(AgentCreatedHandler);
				}
				else
				{
					if(actor.agent.environment == null)
					{
						actor.Start ();
					}


					InitializeAgent(actor.agent);
				}
			}
		}


		/// <summary>
		/// Shared by both paths. It registers the agent under key, fires terminate, publishes the
		/// agent id through assignIntValue indexes 1 and 2, and subscribes to removal and
		/// locomotion changes.
		/// </summary>
		private void InitializeAgent(Agent agent)
		{
			_service.keyToAgent[key] = agent;

			this.actionTerminate.Execute(new Tuple<int,int>(0, _nodeId));

			this.assignIntValue.Execute (new Tuple<int, int, int> (1, _nodeId, (int)agent.id));
			this.assignIntValue.Execute (new Tuple<int, int, int> (2, _nodeId, (int)agent.id));


			this._locomotionModule = agent.GetModule<LocomotionModule>();


			agent.removed.Bind(AgentRemovedHandler);

			if(_locomotionModule != null)
			{
				_locomotionModule.changed.Bind(LocomotionChangedHandler);
			}
		}


		private void AgentCreatedHandler(Agent agent)
		{
			// Unbound first, so setup runs once per Execute even if the controller raises
			// agentCreated again.
			_agentController.agentCreated.Unbind (AgentCreatedHandler);


			InitializeAgent(agent);
		}


		private void AgentRemovedHandler(Agent agent)
		{
			// Removing the agent triggers the same cleanup as the quest does.
			agent.removed.Unbind(AgentRemovedHandler);


			this.Clean(_quest);
		}


		private void LocomotionChangedHandler(Avocadow.AI.Core.Msa.Environment a)
		{
			// The marker is moved to the actor's current position on each change.
			if(_markerId != -1)
			{
				_service.Dispatcher.Dispatch (new MapEvent (MapEvent.UPDATE_MARKER, _markerId, IconViewEnum.QUEST_ASSISTANCE, _markerInstance, _locomotionModule.Actor.position));
			}
		}


		/// <summary>
		/// Clean neither destroys the actor nor removes the agent, and both stay in the service
		/// maps.
		/// </summary>
		public override void Clean(AbstractQuest quest)
		{
			if(_locomotionModule != null && _locomotionModule.changed.HasCallback(LocomotionChangedHandler))
			{
				_locomotionModule.changed.Unbind(LocomotionChangedHandler);
			}


			if(_agentController != null)
			{
				if(_agentController.agentCreated.HasCallback(AgentCreatedHandler))
				{
					_agentController.agentCreated.Unbind(AgentCreatedHandler);
				}
			}


			if (_markerId != -1)
			{
				_service.Dispatcher.Dispatch (new MapEvent (MapEvent.REMOVE_MARKER, _markerId, true));

				_assetPool.DestroyAsset(marker, _markerInstance, false);

				_markerId = -1;
			}
		}
	}
}
