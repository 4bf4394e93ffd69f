using System.Collections.Generic;
using Ownion.Model;
using Signal;
using UnityEngine;

namespace Prisaro.Model
{
	public class NavigationModel : AbstractStateModel
	{
		private Stack<Objective> _objectives = new Stack<Objective>();
		private int _feedbackVisibilityMask = 15;
		private int _teleportSoftCurrenyCost;
		private Vector3 _teleportPosition;
		private Quaternion _teleportRotation = Quaternion.identity;
		private Signal<Objective> _objectiveChanged = new Signal<Objective>();
		private Signal<int> _visibilityMaskChanged = new Signal<int>();

		public NavigationModel()
		{
			_objectives.Push(new Objective(ObjectiveType.NONE));
		}

		public int feedbackVisibilityMask
		{
			get { return _feedbackVisibilityMask; }
		}

		public int teleportSoftCurrenyCost
		{
			get { return _teleportSoftCurrenyCost; }
			set { _teleportSoftCurrenyCost = value; }
		}

		public Vector3 teleportPosition
		{
			get { return _teleportPosition; }
			set { _teleportPosition = value; }
		}

		public Quaternion teleportRotation
		{
			get { return _teleportRotation; }
			set { _teleportRotation = value; }
		}

		public Signal<Objective> objectiveChanged
		{
			get { return _objectiveChanged; }
		}

		public Signal<int> visibilityMaskChanged
		{
			get { return _visibilityMaskChanged; }
		}

		public Objective CurrentObjective()
		{
			return _objectives.Count > 0 ? _objectives.Peek() : null;
		}

		public bool StackContains(ObjectiveType type)
		{
			foreach (Objective objective in _objectives)
			{
				if (objective.type == type)
				{
					return true;
				}
			}
			return false;
		}

		public void AddObjective(Objective objective, bool clearStack)
		{
			while (clearStack && _objectives.Count > 1)
			{
				_objectives.Pop();
			}
			_objectives.Push(objective);
			_objectiveChanged.Execute(objective);
		}

		public void RemoveObjective(Objective objective)
		{
			if (_objectives.Count > 1 && CurrentObjective() == objective)
			{
				_objectives.Pop();
				_objectiveChanged.Execute(CurrentObjective());
			}
		}

		public void ShowObjectiveFeedback(int mask)
		{
			_feedbackVisibilityMask |= mask;
			_visibilityMaskChanged.Execute(_feedbackVisibilityMask);
		}

		public void HideObjectiveFeedback(int mask)
		{
			_feedbackVisibilityMask &= ~mask;
			_visibilityMaskChanged.Execute(_feedbackVisibilityMask);
		}

		public override void Destroy()
		{
			base.Destroy();
			_objectiveChanged.Dispose();
			_visibilityMaskChanged.Dispose();
		}
	}
}
