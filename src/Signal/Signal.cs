using System;
using System.Collections.Generic;

namespace Signal
{
	public class Signal<T>
	{
		private readonly List<Action<T>> _callbacks = new List<Action<T>>();

		public void Bind(Action<T> callback)
		{
			_callbacks.Add(callback);
		}

		public void Unbind(Action<T> callback)
		{
			_callbacks.Remove(callback);
		}

		public bool HasCallback(Action<T> callback)
		{
			return _callbacks.Contains(callback);
		}

		public void Execute(T value)
		{
			foreach (Action<T> callback in _callbacks.ToArray())
			{
				// A destroyed engine object (a mediator gone with its scene) no longer hears the models that outlive it.
				UnityEngine.Object owner = callback.Target as UnityEngine.Object;
				if (!ReferenceEquals(owner, null) && owner == null)
				{
					_callbacks.Remove(callback);
					continue;
				}
				callback(value);
			}
		}

		public void Dispose()
		{
			_callbacks.Clear();
		}
	}
}
