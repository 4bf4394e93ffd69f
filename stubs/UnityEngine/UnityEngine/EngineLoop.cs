// Stand-in for the Unity engine (not Unity's code, and no Unity API): what the player loop does. The example
// and the tests run frames with Frame(), and a test's player presses an object with Press() or touches the
// screen with Touch(); MonoBehaviour messages are found by name and called as Unity does.
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();

		internal static void Register(MonoBehaviour behaviour)
		{
			_behaviours.Add(behaviour);
			if (behaviour.gameObject.activeInHierarchy)
			{
				Activate(behaviour);
			}
		}

		internal static void Activate(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled)
			{
				Send(behaviour, "OnEnable");
			}
		}

		internal static void Unregister(MonoBehaviour behaviour)
		{
			if (behaviour != null && _behaviours.Remove(behaviour) && behaviour.awoken)
			{
				StopCoroutines(behaviour);
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					Send(behaviour, "OnDisable");
				}
				Send(behaviour, "OnDestroy");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine);
			if (Step(coroutine))
			{
				_coroutines.Add(coroutine);
			}
			return coroutine;
		}

		// As in Unity, an error in a coroutine is logged and ends that coroutine only.
		private static bool Step(Coroutine coroutine)
		{
			try
			{
				return coroutine.Step();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			_coroutines.RemoveAll(c => c.owner == (object)owner);
		}

		public static void Frame()
		{
			Time.Advance(1f / 30f);
			SceneManagement.SceneManager.CompletePending();
			AndroidDevice.DeliverMessages();
			foreach (MonoBehaviour behaviour in Live())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			Broadcast("FixedUpdate");
			Broadcast("Update");
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (!Step(coroutine))
				{
					_coroutines.Remove(coroutine);
				}
			}
			Animator.UpdateAll();
			Object.DestroyPending();
		}

		private static List<MonoBehaviour> Live()
		{
			return _behaviours.FindAll(b => b.enabled && b.gameObject.activeInHierarchy);
		}

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in Live())
			{
				if (_behaviours.Contains(behaviour) && behaviour.started)
				{
					Send(behaviour, message);
				}
			}
		}

		internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			for (System.Type type = behaviour.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, FLAGS | BindingFlags.DeclaredOnly, null, Array.ConvertAll(args, a => a.GetType()), null);
				if (method != null)
				{
					try
					{
						method.Invoke(behaviour, args);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogError(e.InnerException);
					}
					return;
				}
			}
		}

		public static void Press(GameObject target)
		{
			EventSystems.PointerEventData pointer = new EventSystems.PointerEventData();
			foreach (MonoBehaviour behaviour in Live().FindAll(b => b.gameObject == target))
			{
				Send(behaviour, "OnPointerUp", pointer);
				Send(behaviour, "OnPointerClick", pointer);
			}
		}

		public static void Touch(Vector2 position)
		{
			Input.EndTouch(position);
		}
	}
}
