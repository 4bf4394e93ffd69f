using System;
using System.Collections.Generic;
using Ownion.Event;

namespace Ownion.EventDispatcher
{
	public class Dispatcher
	{
		private readonly Dictionary<int, List<Action<IEvent>>> _controllers = new Dictionary<int, List<Action<IEvent>>>();
		private readonly Dictionary<int, List<Action<IEvent>>> _callbacks = new Dictionary<int, List<Action<IEvent>>>();

		public void Dispatch(IEvent evt)
		{
			if (_controllers.ContainsKey(evt.id))
			{
				Run(_controllers, evt);
			}
			else
			{
				Run(_callbacks, evt);
			}
		}

		public void BroadcastDown(IEvent evt)
		{
			Run(_callbacks, evt);
		}

		public void BindCallback(int eventId, Action<IEvent> callback)
		{
			Add(_callbacks, eventId, callback);
		}

		public void UnbindCallback(int eventId, Action<IEvent> callback)
		{
			if (_callbacks.ContainsKey(eventId))
			{
				_callbacks[eventId].Remove(callback);
			}
		}

		internal void BindController(int eventId, Action<IEvent> run)
		{
			Add(_controllers, eventId, run);
		}

		private static void Add(Dictionary<int, List<Action<IEvent>>> table, int eventId, Action<IEvent> action)
		{
			if (!table.ContainsKey(eventId))
			{
				table[eventId] = new List<Action<IEvent>>();
			}
			table[eventId].Add(action);
		}

		private static void Run(Dictionary<int, List<Action<IEvent>>> table, IEvent evt)
		{
			List<Action<IEvent>> actions;
			if (table.TryGetValue(evt.id, out actions))
			{
				foreach (Action<IEvent> action in actions.ToArray())
				{
					action(evt);
				}
			}
		}
	}
}
