using System.Collections.Generic;
using Assets.Source.Type.Enum;
using QuestTool.Type;
using Signal;
using UnityEngine;

namespace Prisaro.Model
{
	public class Objective
	{
		private ObjectiveType _type;
		private AbstractQuest _relatedActivity;
		private CustomPlaceEnum _guideToCustomPlace;
		private int _mask;
		private float _fadeDistance;
		private MapEnum _targetMap;
		private List<Vector3> _destinations = new List<Vector3>();
		private List<Vector3> _smartPath = new List<Vector3>();
		private int _nextCapsId;
		private List<int> _activeCapsIds = new List<int>();
		private Dictionary<int, Vector3> _capsPosition = new Dictionary<int, Vector3>();
		private Dictionary<int, float> _capsRadius = new Dictionary<int, float>();
		private bool _dirty;
		private Signal<Objective> _changed = new Signal<Objective>();

		public Objective(ObjectiveType type)
		{
			_type = type;
		}

		public ObjectiveType type
		{
			get { return _type; }
			set { _type = value; }
		}

		public AbstractQuest relatedActivity
		{
			get { return _relatedActivity; }
			set { _relatedActivity = value; }
		}

		public CustomPlaceEnum guideToCustomPlace
		{
			get { return _guideToCustomPlace; }
			set { _guideToCustomPlace = value; }
		}

		public int mask
		{
			get { return _mask; }
			set { _mask = value; }
		}

		public float fadeDistance
		{
			get { return _fadeDistance; }
			set { _fadeDistance = value; }
		}

		public MapEnum targetMap
		{
			get { return _targetMap; }
		}

		public List<Vector3> destinations
		{
			get { return _destinations; }
		}

		public List<Vector3> smartPath
		{
			get { return _smartPath; }
		}

		public List<int> activeCapsIds
		{
			get { return _activeCapsIds; }
		}

		public Dictionary<int, Vector3> capsPosition
		{
			get { return _capsPosition; }
		}

		public Dictionary<int, float> capsRadius
		{
			get { return _capsRadius; }
		}

		public Signal<Objective> changed
		{
			get { return _changed; }
		}

		public void SetDestination(MapEnum map)
		{
			_targetMap = map;
			_destinations.Clear();
		}

		public void ChangeDestination(MapEnum map, Vector3 position)
		{
			_targetMap = map;
			_destinations.Clear();
			_destinations.Add(position);
			_changed.Execute(this);
		}

		public int AddCaps(Vector3 position, float radius)
		{
			int id = _nextCapsId++;
			_capsPosition[id] = position;
			_capsRadius[id] = radius;
			_activeCapsIds.Add(id);
			_changed.Execute(this);
			return id;
		}

		public bool dirty
		{
			get { return _dirty; }
			set
			{
				_dirty = value;
				if (value)
				{
					_changed.Execute(this);
				}
			}
		}

		public void PopDestination()
		{
			if (_destinations.Count > 0)
			{
				_destinations.RemoveAt(0);
				_changed.Execute(this);
			}
		}

		public void RemoveCaps(int id)
		{
			if (_activeCapsIds.Remove(id))
			{
				_capsPosition.Remove(id);
				_capsRadius.Remove(id);
				_changed.Execute(this);
			}
		}
	}
}
