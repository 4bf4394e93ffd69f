/*
 * Sets up a click interaction on an agent, found by id or by actor key, and reports the player's
 * approach, departure and click as separate outputs. Execute can spawn a marker prefab that tracks
 * the agent, adds a TouchModule if the agent has none, and binds the click zone events. It can
 * also create a map marker with an objective cap and a clue effect. Entering the zone shows a
 * shared button and terminates output 0. Leaving terminates output 2, and a click terminates
 * output 1 and cleans up. Clean also runs when the agent is removed, and it removes only a
 * TouchModule this node added.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using Assets.Source.View.Map;
using Prisaro.Event;
using Prisaro.Model;
using UIManager;
using UnityEngine;
using UnityEngine.UI;
using QuestTool.Scenario;
using QuestTool.Type;
using Ownion.Context;

namespace Assets.Source.Type.Scenario
{
	public class InteractScenarioNode : ScenarioNode
	{
		/// <summary>
		/// Prefab path for the clue effect. It is also the key passed back when the effect is
		/// destroyed.
		/// </summary>
		private static string	CLUE_FX_PATH = "Prefabs/FX/Clue/FX_Clue_01";
		
		private int				_agentIdToInteract = -1;
		private Agent			_agentToInteract;
		private int				_nodeId = -1;
		private int				_markerId = -1;
		
		/// <summary>
		/// True only when this node created the TouchModule, so Clean leaves a module the agent
		/// already had.
		/// </summary>
		private bool			_addTouchModule;
		private TouchModule		_touchModule;
		private LocomotionModule _locomotionModule;
		
		private GameObject		_interoMarker;
		private GameObject		_clueFX;
		
		private AbstractQuest	_quest;
		
		/// <summary>
		/// Set once the click zone handlers are bound. Clean unbinds them only when this is set.
		/// </summary>
		private bool 			_bound;
		
		private GameObject		_markerInstance;
		private ScenarioService	_service;
		private AssetPoolService _assetPool;
		/// <summary>
		/// Id returned by AddCaps, or -1 when no cap was added, so Clean removes only its own cap.
		/// </summary>
		private int				_capId = -1;
		public InteractScenarioNode() : base()
		{
			interaction = 1;
			interoMarker = string.Empty;
			
			actorKey = string.Empty;
			
			interactRadius = 20f;
			
			marker = string.Empty;
			markerRadius = 10;
			markerPosition = Vector3.zero;
			hasMarkerPosition = false;

			_scenarioType = ScenarioType.INTERACT;
		}

		public string actorKey
		{
			get;
			set;
		}
		
		public string interoMarker
		{
			get;
			set;
		}
		
		public float interactRadius
		{
			get;
			set;
		}

		public bool driveQuest
		{
			get;
			set;
		}

		public Vector3 scale
		{
			get;
			set;
		}
		
		public Vector3 offset
		{
			get;
			set;
		}
		
		public uint interaction
		{
			get;
			set;
		}

		public string marker
		{
			get;
			set;
		}

		public float markerRadius
		{
			get;
			set;
		}

		public Vector3 markerPosition
		{
			get;
			set;
		}

		public bool hasMarkerPosition
		{
			get;
			set;
		}

		public static Nodable Create()
		{
			InteractScenarioNode node = new InteractScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.INTERACT;
			return nodable;
		}

		public override void SetInt(int entryId, int value)
		{
			switch (entryId)
			{
				case 0:
					_agentIdToInteract = value;
					break;
			}
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel model = service.GetModel<PlayerModel>();
			_assetPool = service.GetService<AssetPoolService>();
			_nodeId = nodeId;
			_quest = quest;
			// An explicit agent id takes priority over actorKey. If neither finds an agent,
			// nothing is bound, and Execute itself never terminates.
			if (_agentIdToInteract != -1)
			{
				_agentToInteract = model.environment.GetAgentById((uint)_agentIdToInteract);
			}
			else if (!string.IsNullOrEmpty(actorKey) && service.keyToAgent.ContainsKey(actorKey))
			{
				_agentToInteract = service.keyToAgent[actorKey];
			}
			if (_agentToInteract != null)
			{
				if (interoMarker != string.Empty)
				{
					_interoMarker = _assetPool.LoadGameObject(interoMarker);
					_interoMarker.transform.SetParent(service.root.transform, false);
					_interoMarker.transform.position = _agentToInteract.actor.position + offset;
					
					_locomotionModule = _agentToInteract.GetModule<LocomotionModule>();
					if (_locomotionModule != null)
					{
						// Tracks the agent's movement so the marker stays at the actor position
						// plus offset.
						_locomotionModule.changed.Bind(UpdateInteroPositionHandler);
					}
				}
				
				_touchModule = _agentToInteract.GetModule<TouchModule>();
				if (driveQuest && _agentToInteract.actor != null)
				{
					quest.objective.ChangeDestination(quest.objective.targetMap, _agentToInteract.actor.position);
				}
				if (_touchModule == null)
				{
					Contact contact = new Contact();
					contact.clickableDistance = interactRadius;
					contact.scale = scale;
					contact.offset = offset;
					contact.numPixelToClick = 10;
					
					_touchModule = new TouchModule(contact);
					_agentToInteract.AddModule<TouchModule>(_touchModule);
					_addTouchModule = true;
				}

				_touchModule.enterClickZone.Bind(EnterClickZoneHandler);
				_touchModule.exitClickZone.Bind(ExitClickZoneHandler);
				_bound = true;
				// Runs after the handlers are bound, so any zone event it raises reaches them.
				_touchModule.ForceClickAreaComputation();

				_agentToInteract.removed.Bind(AgentRemovedHandler);

				if (marker != null && marker != string.Empty) 
				{
					_markerId = MarkerIdProvider.GetNextMarkerId();
					_markerInstance = _assetPool.LoadGameObject(marker);
					_markerInstance.GetComponent<RectTransform>().sizeDelta = new Vector2(markerRadius, markerRadius);
					if (_markerId != -1)
					{
						// An explicit markerPosition overrides the agent's current position.
						Vector3 targetPosition = hasMarkerPosition ? markerPosition : _agentToInteract.actor.position;
						service.Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, _markerId, quest, IconViewEnum.QUEST_ASSISTANCE, _markerInstance, targetPosition));
						if ((_quest.objective.mask & (int)QuestObjective.Type.CAPS) != 0)
						{
							// The cap radius shrinks by half the marker size. For example,
							// markerRadius 10 gives 150 - 5 = 145.
							_capId = _quest.objective.AddCaps(targetPosition, 150f - markerRadius / 2);
						}
					}
				}
				// Interaction values 0 and 2 also get a clue effect one unit above the agent.
				if (interaction == 0 || interaction == 2)
				{
					_clueFX = _assetPool.LoadGameObject(CLUE_FX_PATH);
					_clueFX.transform.SetParent(service.root.transform, false);
					_clueFX.transform.position = _agentToInteract.actor.position + Vector3.up;
				}
				// Stored only when an agent was found. Clean uses it to remove the map marker.
				_service = service;
			}
		}

		private void AgentRemovedHandler (Agent removedAgent)
		{
			if (_quest != null)
			{
				Clean(_quest);
			}
		}

		private void UpdateInteroPositionHandler(Environment environment)
		{
			_interoMarker.transform.position = _agentToInteract.actor.position + offset;
		}

		private void EnterClickZoneHandler(TouchModule module)
		{
			// The interaction value selects the shared button. Its click listener calls
			// TouchClickHandler with a null agent.
			Button b = UniqueButtonManager.instance.ShowUniqueButton(interaction, true);
			b.onClick.AddListener(ButtonClickHandler);
			if (_interoMarker != null) 
			{
				if (_locomotionModule != null && !_locomotionModule.changed.HasCallback(UpdateInteroPositionHandler))
				{
					_locomotionModule.changed.Bind(UpdateInteroPositionHandler);
				}
				_interoMarker.SetActive(true);
			}
			// Output 0 signals that the player entered the zone. The node stays active for a later
			// click or exit.
			actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
		}
		
		public void ButtonClickHandler()
		{
			TouchClickHandler(null);
		}
		
		private void ExitClickZoneHandler(TouchModule module)
		{
			UniqueButtonManager.instance.HideUniqueButton(interaction);
			if (_interoMarker != null)
			{
				if (_locomotionModule != null && _locomotionModule.changed.HasCallback(UpdateInteroPositionHandler))
				{
					_locomotionModule.changed.Unbind(UpdateInteroPositionHandler);
				}
			}

			// Output 2 signals that the player left the zone. The handlers stay bound, so coming
			// back raises output 0 again.
			actionTerminate.Execute(new Tuple<int, int>(2, _nodeId));
		}
		
		private void TouchClickHandler(Agent agent)
		{
			UniqueButtonManager.instance.HideUniqueButton(interaction);
			if (_interoMarker != null) 
			{
				_interoMarker.SetActive(false);
			}

			// Output 1 reports the click, and Clean then tears everything down, so a click ends
			// the interaction.
			actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
			Clean(_quest);
		}

		public override void Clean(AbstractQuest quest)
		{
			// Each part is checked before it is released and its field is reset, so a second Clean
			// skips what is already gone.
			if (_agentToInteract != null)
			{
				if (_touchModule != null && _bound)
				{
					_agentToInteract.removed.Unbind(AgentRemovedHandler);
					if (_touchModule.enterClickZone.HasCallback(EnterClickZoneHandler))
					{
						_touchModule.enterClickZone.Unbind(EnterClickZoneHandler);
					}
					if (_touchModule.exitClickZone.HasCallback(ExitClickZoneHandler))
					{
						_touchModule.exitClickZone.Unbind(ExitClickZoneHandler);
					}
					if (_addTouchModule && _agentToInteract.GetModule<TouchModule>() != null)
					{
						_agentToInteract.RemoveModule<TouchModule>();
					}
					_touchModule = null;
				}
				_agentIdToInteract = -1;
				_agentToInteract = null;
			}
			if (_interoMarker != null)
			{
				_assetPool.DestroyAsset(interoMarker, _interoMarker, false);
				_interoMarker = null;
				if (_locomotionModule != null && _locomotionModule.changed.HasCallback(UpdateInteroPositionHandler))
				{
					_locomotionModule.changed.Unbind(UpdateInteroPositionHandler);
				}
			}
			if (_clueFX != null) 
			{
				_assetPool.DestroyAsset(CLUE_FX_PATH, _clueFX, false);
				_clueFX = null;
			}
			if (_markerId != -1) 
			{
				_service.Dispatcher.Dispatch(new MapEvent(MapEvent.REMOVE_MARKER, _markerId, true));
				_assetPool.DestroyAsset(marker, _markerInstance, false);
				_markerId = -1;
			}
			if (_capId != -1)
			{
				_quest.objective.RemoveCaps(_capId);
				_capId = -1;
			}
			// The shared button is hidden even if the zone was never entered.
			UniqueButtonManager.instance.HideUniqueButton(interaction);
			_quest = null;
		}
	}
}
