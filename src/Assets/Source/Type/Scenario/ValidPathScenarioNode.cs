/*
 * Moves a watch point along a named waypoint path. Execute builds a watcher agent with a
 * 360-degree vision sphere at the current waypoint. Each time the watcher sees the watched agent,
 * AgentOnSightHandler moves it to the next waypoint. Each waypoint reached signals output index 0
 * through actionTerminate; passing the last one signals index 1 and calls Clean. The remaining
 * waypoints live in _destinations, which is either the navigation objective's destination list or
 * a private copy, depending on driveQuest. Optional gate objects and map markers are placed on
 * upcoming waypoints and kept in lists that Clean releases.
 */
using Assets.Source.Service;
using Avocadow;
using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.SquadAI.Goals;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Ownion.Event;
using Ownion.IO;
using QuestTool.Scenario;
using QuestTool.State;
using QuestTool.Type;
using QuestTool;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Source.View.Map;

namespace Assets.Source.Type.Scenario
{
	public class ValidPathScenarioNode : ScenarioNode
	{
		private Agent _agentToWatch = null;
		private Agent _watcher = null;
		private AbstractQuest _quest;
		private string _pathName = null;
		private string _gateKey = null;
		private int _graphNodeIndex = 0;
		private Graph<Vector3> _graph = null;
		private ScenarioService _service;
		private AssetPoolService _assetPoolService;

		private int _agentIdToWatch = -1;
        private int _nodeId = -1;

		/// <summary>
		/// _markerIds and _markerInstances are parallel lists: the id and the marker object at one
		/// index belong together. Index 0 is the marker kept on _destinations[0].
		/// </summary>
		private List<int> _markerIds = new List<int>();
		private List<GameObject> _markerInstances = new List<GameObject>();

		private Vector3 _currentPosition = Vector3.zero;

		/// <summary>
		/// Holds one pooled object per feedbackGate entry, created on the first UpdateFeedbackGate
		/// call. Released slots are set to null, not removed.
		/// </summary>
		private List<GameObject> _feedbacks = new List<GameObject>();

		private bool _driveQuest = true;

		List<Vector3> _destinations = new List<Vector3>();
		
		public float radius { get; set; }
		public int numAdditionnalFeedback { get; set; }
		public List<string> feedbackGate{ get; set; }
		public string marker { get; set; }
		public bool driveQuest {get {return _driveQuest;} set {_driveQuest = value;} }

		public ValidPathScenarioNode()
		{
			numAdditionnalFeedback = 0;
			// The list starts with one entry, so one feedback object is created unless the list is
			// replaced.
			feedbackGate = new List<string>();
			feedbackGate.Add(string.Empty);
			radius = 4f;
			_scenarioType = ScenarioType.VALID_PATH;
		}

		public static Nodable Create()
		{
			ValidPathScenarioNode decorator = new ValidPathScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.ValidPath;
			return n;
		}

		public override void SetInt (int entryId, int value)
		{
			// Every entry id is taken as the watched agent's id; Execute looks the agent up with
			// it.
			_agentIdToWatch = value;
		}

		public override void SetString (int entryId, string value)
		{
			// Entry 1 is the gate actor key; any other entry id sets the waypoint path name.
			if(entryId == 1)
			{
				_gateKey = value;
			}
			else
			{
				_pathName = value;
			}
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel playerModel = service.GetModel<PlayerModel>();
			NavigationModel navigationModel = service.GetModel<NavigationModel>();
			Objective objective = navigationModel.CurrentObjective();
			_assetPoolService = service.GetService<AssetPoolService>();

			_agentToWatch = playerModel.environment.GetAgentById((uint)_agentIdToWatch);
			_nodeId = nodeId;
			_watcher = new Agent();
			_graph = playerModel.environment.pathManager.GetWaypointsGraph(_pathName);
			// The watcher starts at the graph node at _graphNodeIndex, which Clean resets to 0.
			_currentPosition = _graph.Nodes[_graphNodeIndex].Content;
			_quest = quest;
			_service = service;
			if(_driveQuest)
			{
				objective.destinations.Clear();
				for(int i = 0; i < _graph.Nodes.Count; i++)
				{
					objective.destinations.Add(_graph.Nodes[i].Content);
				}
				// _destinations now refers to the same list instance as objective.destinations,
				// not a copy.
				_destinations = objective.destinations;
				objective.dirty = true;
			}
			else
			{
				// Without driveQuest the objective is left untouched and the node tracks waypoints
				// in its own list.
				_destinations = new List<Vector3>();
				for(int i = 0; i < _graph.Nodes.Count; i++)
				{
					_destinations.Add(_graph.Nodes[i].Content);
				}
			}
			
			Body body = new Body ();
			Vision vision = new Vision ();
			Activation activation = new Activation ();
			
			body.boundingSphereRadius = 1;
			
			vision.visionFieldOfView = 360;
			vision.visionSphereRadius = radius;
			vision.visionType = Avocadow.Enum.UpdateMethod.UPDATE_1_NEAREST;

			activation.frustumSize = 10f;

			// A gate key gives the watcher an actor from service.keyToActor, placed at the first
			// waypoint, plus a marker at index 0 of the marker lists.
			if(_gateKey != null && _gateKey != string.Empty)
			{
				_watcher.actor = new Actor(service.keyToActor[_gateKey], new Engine());
				_watcher.actor.gameObject.transform.position = _destinations[0];
				AddFeedbackMarker();
			}
			// Feedback is placed before the modules are added. The sight binding comes last, after
			// AddAgent, and watches only the agent with _agentToWatch's id.
			UpdateFeedbackGate();
			_watcher.AddModule<BodyModule>(new BodyModule(_currentPosition, Quaternion.identity, body));
			_watcher.AddModule<VisionModule>(new VisionModule(vision));
			_watcher.AddModule<ActivationModule>(new ActivationModule(activation));
			
			playerModel.environment.AddAgent(_watcher);
	
			_watcher.GetModule<VisionModule>().BindOnSight(_agentToWatch.id, AgentOnSightHandler);
		}

		/// <summary>
		/// Runs when the watcher sights the watched agent. In drive mode the quest objective pops a
		/// destination; otherwise the first waypoint is dropped but the last is kept, so
		/// _destinations[0] stays valid. With three waypoints, sightings raise _graphNodeIndex to
		/// 1, 2 and 3. The first two move the watcher and signal 0; the third reaches the node
		/// count, signals 1 and cleans.
		/// </summary>
		void AgentOnSightHandler(Agent agent)
		{
			if(_driveQuest)
			{
				_quest.objective.PopDestination();
			}
			else
			{
				if(_destinations.Count > 1)
				{
					_destinations.RemoveAt(0);
				}
			}
			_graphNodeIndex++;
			if(_graphNodeIndex >= _graph.Nodes.Count )
			{
				actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
				Clean(_quest);
			}
			else
			{
				if(_watcher.actor != null)
				{
					// The actor and the vision body both move to the new first waypoint, so the
					// next sighting is tested there.
					_watcher.actor.gameObject.transform.position = _destinations[0];
				}
				_watcher.GetModule<BodyModule>().SetOrigin(_destinations[0]);
				UpdateFeedbackGate();
				actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
			}
		}

		/// <summary>
		/// Repositions feedback objects onto the waypoints after the current one. Feedback i goes
		/// to _destinations[i + 1] while i &lt; numAdditionnalFeedback and a later waypoint exists;
		/// slots past the remaining waypoints are released and nulled. With numAdditionnalFeedback
		/// 2 and two waypoints left, feedback 0 moves to _destinations[1] and feedback 1 is
		/// released. _feedbacks is indexed up to numAdditionnalFeedback, so feedbackGate needs at
		/// least that many entries.
		/// </summary>
		void UpdateFeedbackGate()
		{
			var i = 0;
			if(marker != null && marker != string.Empty)
			{
				UpdateFeedbackMarker(0);
			}
			// Feedback objects are created only on the first call, and each one also gets a map
			// marker.
			if(_feedbacks.Count == 0)
			{
				for(int j = 0; j < feedbackGate.Count; j++)
				{
					var instance = _assetPoolService.LoadGameObject(feedbackGate[j]);
					instance.name = feedbackGate[j];
					instance.transform.SetParent(_service.root.transform, false);
					_feedbacks.Add(instance);
					
					AddFeedbackMarker();
				}
			}

			for(; i < numAdditionnalFeedback && i < _destinations.Count - 1; i++)
			{
				_feedbacks[i].transform.position =_destinations[i + 1];
				
				if(marker != null && marker != string.Empty)
				{
					UpdateFeedbackMarker(i + 1);
				}
			}
			
			// The index carries over from the loop above, so this pass covers only the slots with
			// no waypoint left.
			for(; i < numAdditionnalFeedback; i++)
			{
				if(_feedbacks[i] != null)
				{
					if(marker != null && marker != string.Empty)
					{
						RemoveFeedbackMarker(i + 1);
					}
					_assetPoolService.DestroyAsset(_feedbacks[i].name, _feedbacks[i], false);
					_feedbacks[i] = null;
				}
			}
		}

		/// <summary>
		/// Does nothing without a marker asset. Otherwise it reserves a new marker id, loads the
		/// marker object and announces it on the map at the quest position.
		/// </summary>
		void AddFeedbackMarker()
		{
			if(marker != null && marker != string.Empty)
			{
				int instanceId = MarkerIdProvider.GetNextMarkerId();		
				var markerInstance = _assetPoolService.LoadGameObject(marker);
			
				_markerIds.Add(instanceId);
				_markerInstances.Add(markerInstance);
				
				_service.Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, instanceId, IconViewEnum.QUEST_ASSISTANCE, markerInstance, _quest.position, Color.white));
			}
		}
		
		/// <summary>
		/// Moves marker id to _destinations[id]; the bounds check skips ids with no recorded
		/// marker.
		/// </summary>
		void UpdateFeedbackMarker(int id)
		{
			if(id < _markerIds.Count && id < _markerInstances.Count)
			{
				int instanceId =  _markerIds[id];
				var markerInstance = _markerInstances[id];	
				
				_service.Dispatcher.Dispatch(new MapEvent(MapEvent.UPDATE_MARKER, instanceId, IconViewEnum.QUEST_ASSISTANCE, markerInstance, _destinations[id], Color.white));
			}
		}

		/// <summary>
		/// Dispatches the removal, returns the marker object to the pool and drops its entry from
		/// both lists, so the entries after id shift down by one.
		/// </summary>
		void RemoveFeedbackMarker(int id)
		{
			if(id < _markerIds.Count)
			{
				int instanceId =  _markerIds[id];
				_service.Dispatcher.Dispatch(new MapEvent(MapEvent.REMOVE_MARKER, instanceId, true));
				_assetPoolService.DestroyAsset(marker, _markerInstances[id], false);
				_markerIds.RemoveAt(id);
				_markerInstances.RemoveAt(id);
			}
		}

		/// <summary>
		/// Unbinds the sight callback, takes the watcher out of its environment and removes marker
		/// 0. It then releases the feedback objects and resets the path state, so _graphNodeIndex
		/// is 0 again for the next Execute.
		/// </summary>
		public override void Clean (AbstractQuest quest)
		{
			if(_watcher != null)
			{
				if(_watcher.GetModule<VisionModule>().HasOnSight(_agentToWatch.id, AgentOnSightHandler))
				{
					_watcher.GetModule<VisionModule>().UnbindOnSight(_agentToWatch.id, AgentOnSightHandler);
				}
				_watcher.environment.RemoveAgent(_watcher);
				RemoveFeedbackMarker(0);
			}

			// Walking from the end means each RemoveAt in RemoveFeedbackMarker shifts only entries
			// already visited.
			for(int i = _feedbacks.Count - 1; i >= 0; i--)
			{
				if(_feedbacks[i] != null)
				{
					RemoveFeedbackMarker(i);
					_assetPoolService.DestroyAsset(_feedbacks[i].name, _feedbacks[i], false);
					_feedbacks[i] = null;
				}
			}
			_feedbacks.Clear();
			
			_graphNodeIndex = 0;
			_graph = null;
			_quest = null;
			_pathName = null;
			_watcher = null;
			
			_agentIdToWatch = -1;
			_agentToWatch = null;
			_nodeId = -1;
		}
	}
}
