using System;
using System.Collections.Generic;
using Assets.Source.Type.Scenario;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using AvocadowEditor.Tools.NodeEditor;
using Ownion.Service;
using QuestTool.Enum;
using QuestTool.Scenario;
using QuestTool.Type;
using Signal;
using UnityEngine;

namespace Assets.Source.Service
{
	public class ScenarioService : AbstractService
	{
		#region Ids
		public static readonly int STORY_QUEST = 0;
		public static readonly int CHALLENGE = 1;
		public static readonly int PS_QUEST = 2;
		public static readonly int CONTEXTUAL = 3;
		public static readonly int RANDOM_EVENTS = 4;
		#endregion

		private AbstractQuest _currentQuest;
		private Graph<Nodable> _scenario;
		private GameObject _root;
		private Signal<bool> _terminate = new Signal<bool>();
		private Signal<bool> _cancel = new Signal<bool>();

		private Dictionary<string, GameObject> _keyToActor = new Dictionary<string, GameObject>();
		private Dictionary<string, Agent> _keyToAgent = new Dictionary<string, Agent>();
		private Dictionary<string, string> _keyToPrefabName = new Dictionary<string, string>();
		private List<AbstractReactiveBehaviour> _behaviours = new List<AbstractReactiveBehaviour>();

		private List<ScenarioNode> _nodes = new List<ScenarioNode>();
		private Dictionary<int, List<int>> _assignedEntries = new Dictionary<int, List<int>>();
		private Dictionary<int, List<int>> _terminatedParents = new Dictionary<int, List<int>>();
		private List<int> _executed = new List<int>();
		private Queue<Action> _pending = new Queue<Action>();
		private bool _running;

		public ScenarioService()
		{
		}

		public AbstractQuest currentQuest
		{
			get { return _currentQuest; }
		}

		public bool isStarted
		{
			get { return _currentQuest != null; }
		}

		public Signal<bool> terminate
		{
			get { return _terminate; }
		}

		public Signal<bool> cancel
		{
			get { return _cancel; }
		}

		public GameObject root
		{
			get { return _root; }
		}

		public Dictionary<string, GameObject> keyToActor
		{
			get { return _keyToActor; }
		}

		public Dictionary<string, Agent> keyToAgent
		{
			get { return _keyToAgent; }
		}

		public Dictionary<string, string> keyToPrefabName
		{
			get { return _keyToPrefabName; }
		}

		public List<AbstractReactiveBehaviour> behaviours
		{
			get { return _behaviours; }
		}

		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		public void StartScenario(Graph<Nodable> scenario, AbstractQuest quest, GameObject root)
		{
			_scenario = scenario;
			_root = root;
			_currentQuest = quest;
			quest.state = QuestState.RUNNING;

			_nodes.Clear();
			_assignedEntries.Clear();
			_terminatedParents.Clear();
			_executed.Clear();
			for (int i = 0; i < scenario.Nodes.Count; i++)
			{
				ScenarioNode node = scenario.Nodes[i].Content.decorated as ScenarioNode;
				_nodes.Add(node);
				node.actionTerminate.Bind(ActionTerminateHandler);
				node.assignIntValue.Bind(AssignIntValueHandler);
				node.assignFloatValue.Bind(AssignFloatValueHandler);
				node.assignVector3Value.Bind(AssignVector3ValueHandler);
				node.assignStringValue.Bind(AssignStringValueHandler);
				node.assignColorValue.Bind(AssignColorValueHandler);
			}

			Run(() =>
			{
				for (int i = 0; i < _nodes.Count && _scenario == scenario; i++)
				{
					if (_nodes[i].scenarioType == ScenarioType.START)
					{
						ExecuteNode(i, false);
					}
				}
			});
		}

		public void StopCurrentScenario(QuestState state, bool interrupted = false)
		{
			if (_currentQuest == null)
			{
				return;
			}

			AbstractQuest quest = _currentQuest;
			_currentQuest = null;
			_scenario = null;

			foreach (ScenarioNode node in _nodes)
			{
				node.actionTerminate.Unbind(ActionTerminateHandler);
				node.assignIntValue.Unbind(AssignIntValueHandler);
				node.assignFloatValue.Unbind(AssignFloatValueHandler);
				node.assignVector3Value.Unbind(AssignVector3ValueHandler);
				node.assignStringValue.Unbind(AssignStringValueHandler);
				node.assignColorValue.Unbind(AssignColorValueHandler);
			}
			foreach (int nodeId in _executed)
			{
				_nodes[nodeId].Clean(quest);
			}
			_nodes.Clear();
			_pending.Clear();

			quest.state = state;

			if (interrupted)
			{
				_cancel.Execute(true);
			}
			else
			{
				_terminate.Execute(state == QuestState.SUCCESS);
			}
		}

		private List<KeyValuePair<int, NodeConnection>> LinkedEntries(int exitId, int nodeId)
		{
			List<KeyValuePair<int, NodeConnection>> linked = new List<KeyValuePair<int, NodeConnection>>();
			foreach (GraphEdge<Nodable> edge in _scenario.Nodes[nodeId].Edges)
			{
				NodeConnection connection = edge.content as NodeConnection;
				if (connection.output == exitId)
				{
					linked.Add(new KeyValuePair<int, NodeConnection>(_scenario.Nodes.IndexOf(edge.endNode), connection));
				}
			}
			return linked;
		}

		private List<int> IncomingEntries(int nodeId, bool parents)
		{
			List<int> entries = new List<int>();
			for (int i = 0; i < _scenario.Nodes.Count; i++)
			{
				foreach (GraphEdge<Nodable> edge in _scenario.Nodes[i].Edges)
				{
					int entry = parents ? i : (edge.content as NodeConnection).input;
					if (edge.endNode == _scenario.Nodes[nodeId] && !entries.Contains(entry))
					{
						entries.Add(entry);
					}
				}
			}
			return entries;
		}

		private static bool Reached(Dictionary<int, List<int>> reached, int nodeId, int id, List<int> all)
		{
			if (!reached.ContainsKey(nodeId))
			{
				reached[nodeId] = new List<int>();
			}
			if (!reached[nodeId].Contains(id))
			{
				reached[nodeId].Add(id);
			}
			return reached[nodeId].Count >= all.Count;
		}

		private void Run(Action action)
		{
			_pending.Enqueue(action);
			if (_running)
			{
				return;
			}
			_running = true;
			try
			{
				while (_pending.Count > 0)
				{
					_pending.Dequeue()();
				}
			}
			finally
			{
				_pending.Clear();
				_running = false;
			}
		}

		private void ActionTerminateHandler(Tuple<int, int> exit)
		{
			Run(() => Terminated(exit));
		}

		private void Terminated(Tuple<int, int> exit)
		{
			if (_scenario == null)
			{
				return;
			}

			if (_nodes[exit.v1].scenarioType == ScenarioType.END)
			{
				StopCurrentScenario(_currentQuest.state == QuestState.RUNNING ? QuestState.SUCCESS : _currentQuest.state);
				return;
			}

			Graph<Nodable> scenario = _scenario;
			foreach (KeyValuePair<int, NodeConnection> linked in LinkedEntries(exit.v0, exit.v1))
			{
				if (_scenario != scenario)
				{
					return;
				}
				if (_nodes[linked.Key] is AndScenarioNode)
				{
					if (!Reached(_terminatedParents, linked.Key, exit.v1, IncomingEntries(linked.Key, true)))
					{
						continue;
					}
					_terminatedParents.Remove(linked.Key);
				}
				ExecuteNode(linked.Key, true);
			}
		}

		private void ExecuteAssigned(int nodeId, int entryId)
		{
			if (Reached(_assignedEntries, nodeId, entryId, IncomingEntries(nodeId, false)))
			{
				ExecuteNode(nodeId, false);
			}
		}

		private void ExecuteNode(int nodeId, bool fromTerminate)
		{
			if (!_executed.Contains(nodeId))
			{
				_executed.Add(nodeId);
			}
			_nodes[nodeId].Execute(this, nodeId, _currentQuest, fromTerminate);
		}

		private void Assign<T>(Tuple<int, int, T> value, Action<ScenarioNode, int, T> set)
		{
			Run(() =>
			{
				Graph<Nodable> scenario = _scenario;
				foreach (KeyValuePair<int, NodeConnection> linked in LinkedEntries(value.v0, value.v1))
				{
					if (_scenario == scenario && scenario != null)
					{
						set(_nodes[linked.Key], linked.Value.input, value.v2);
						ExecuteAssigned(linked.Key, linked.Value.input);
					}
				}
			});
		}

		private void AssignIntValueHandler(Tuple<int, int, int> value)
		{
			Assign(value, (node, entryId, v) => node.SetInt(entryId, v));
		}

		private void AssignFloatValueHandler(Tuple<int, int, float> value)
		{
			Assign(value, (node, entryId, v) => node.SetFloat(entryId, v));
		}

		private void AssignVector3ValueHandler(Tuple<int, int, Vector3> value)
		{
			Assign(value, (node, entryId, v) => node.SetVector3(entryId, v));
		}

		private void AssignStringValueHandler(Tuple<int, int, string> value)
		{
			Assign(value, (node, entryId, v) => node.SetString(entryId, v));
		}

		private void AssignColorValueHandler(Tuple<int, int, Color> value)
		{
			Assign(value, (node, entryId, v) => node.SetColor(entryId, v));
		}

		public override void Destroy()
		{
			_terminate.Dispose();
			_cancel.Dispose();
		}
	}
}
