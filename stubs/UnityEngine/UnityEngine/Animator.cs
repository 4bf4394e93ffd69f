// Stand-in for the Unity engine (not Unity's code): an animation state machine; nothing is animated here.
// The states of its controller are not written: a trigger takes the animator into the state named after it,
// "Base Layer.<trigger>State" (Show: Base Layer.ShowState, Hide: Base Layer.HideState), or through the states that
// its controller asset would name for it (_states), and with no animation to play each state ends at once: at the
// animators' update of the frame (after Update), while the animator is enabled and its game object active, its
// behaviours are told that the state is entered, then left, so that what waits for the end of an animation goes
// on. The controller holds one behaviour of each type the game asks for (GetBehaviour).
using System.Collections.Generic;
using System;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private const string LAYER = "Base Layer.";
		private const string STATE = "State";
		private static readonly List<Animator> _triggered = new List<Animator>();
		private readonly List<string> _triggers = new List<string>();
		private readonly List<StateMachineBehaviour> _behaviours = new List<StateMachineBehaviour>();

		public void SetTrigger(string name)
		{
			if (!_triggers.Contains(name))
			{
				_triggers.Add(name);
			}
			if (!_triggered.Contains(this))
			{
				_triggered.Add(this);
			}
		}

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			foreach (StateMachineBehaviour behaviour in _behaviours)
			{
				T found = behaviour as T;
				if (found != null)
				{
					return found;
				}
			}
			T made = (T)Activator.CreateInstance(typeof(T));
			_behaviours.Add(made);
			return made;
		}

		internal static void UpdateAll()
		{
			foreach (Animator animator in _triggered.ToArray())
			{
				if (animator == null)
				{
					_triggered.Remove(animator);
				}
				else if (animator.enabled && animator.gameObject.activeInHierarchy)
				{
					_triggered.Remove(animator);
					try
					{
						animator.RunTriggers();
					}
					catch (Exception e)
					{
						Debug.LogError(e);
					}
				}
			}
		}

		private void RunTriggers()
		{
			string[] triggers = _triggers.ToArray();
			_triggers.Clear();
			foreach (string trigger in triggers)
			{
				foreach (string name in StatesOf(trigger, LAYER + trigger + STATE))
				{
					AnimatorStateInfo state = new AnimatorStateInfo(name);
					foreach (StateMachineBehaviour behaviour in _behaviours.ToArray())
					{
						behaviour.OnStateEnter(this, state, 0);
					}
					foreach (StateMachineBehaviour behaviour in _behaviours.ToArray())
					{
						behaviour.OnStateExit(this, state, 0);
					}
				}
			}
		}

		private float _speed = 1f;

		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		private readonly Dictionary<string, string[]> _states = new Dictionary<string, string[]>();

		private string[] StatesOf(string trigger, string byDefault)
		{
			string[] states;
			return _states.TryGetValue(trigger, out states) ? states : new string[] { byDefault };
		}
	}
}
