using System;
using System.Collections.Generic;
using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public partial class AnimationModule
	{
		private Dictionary<string, Signal<Tuple<Animator, int>>> _animationChanged = new Dictionary<string, Signal<Tuple<Animator, int>>>();

		public void BindAnimationChanged(string state, Action<Tuple<Animator, int>> callback)
		{
			Bind(_animationChanged, state, callback);
		}

		public void UnbindAnimationChanged(string state, Action<Tuple<Animator, int>> callback)
		{
			Unbind(_animationChanged, state, callback);
		}

		public void UnbindAnimationEnded(string state, Action<Tuple<Animator, int>> callback)
		{
			Unbind(_animationEnded, state, callback);
		}

		public bool HasAnimationChanged(string state, Action<Tuple<Animator, int>> callback)
		{
			return Has(_animationChanged, state, callback);
		}

		public bool HasAnimationEnded(string state, Action<Tuple<Animator, int>> callback)
		{
			return Has(_animationEnded, state, callback);
		}

		private void StartAnimation(Animator animator, string state)
		{
			Signal<Tuple<Animator, int>> changed;
			if (_animationChanged.TryGetValue(state, out changed))
			{
				changed.Execute(new Tuple<Animator, int>(animator, state.GetHashCode()));
			}
		}

		private static void Bind(Dictionary<string, Signal<Tuple<Animator, int>>> signals, string state, Action<Tuple<Animator, int>> callback)
		{
			Signal<Tuple<Animator, int>> signal;
			if (!signals.TryGetValue(state, out signal))
			{
				signal = new Signal<Tuple<Animator, int>>();
				signals[state] = signal;
			}
			signal.Bind(callback);
		}

		private static void Unbind(Dictionary<string, Signal<Tuple<Animator, int>>> signals, string state, Action<Tuple<Animator, int>> callback)
		{
			Signal<Tuple<Animator, int>> signal;
			if (signals.TryGetValue(state, out signal))
			{
				signal.Unbind(callback);
			}
		}

		private static bool Has(Dictionary<string, Signal<Tuple<Animator, int>>> signals, string state, Action<Tuple<Animator, int>> callback)
		{
			Signal<Tuple<Animator, int>> signal;
			return signals.TryGetValue(state, out signal) && signal.HasCallback(callback);
		}
	}
}
