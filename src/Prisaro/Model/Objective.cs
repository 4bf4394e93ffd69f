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
		private MapEnum _targetMap;
		private List<Vector3> _destinations = new List<Vector3>();
		private Signal<Objective> _changed = new Signal<Objective>();

		public Objective()
		{
		}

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

		public MapEnum targetMap
		{
			get { return _targetMap; }
		}

		public List<Vector3> destinations
		{
			get { return _destinations; }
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

		public void ChangeDestination(MapEnum map, Vector3 destination)
		{
			_targetMap = map;
			_destinations.Clear();
			_destinations.Add(destination);
			_changed.Execute(this);
		}
	}
}
