using System;
using System.Collections.Generic;
using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// Plays the agent's animations: a triggered animation parameter stays locked until its animation ends;
	/// animatorStateChanged tells each state the animator leaves, and the callbacks bound to a state's end hear
	/// it end (with the animator and the state's hash).
	/// </summary>
	public class AnimationModule : AbstractModule
	{
		private List<string> _locked = new List<string>();
		private Dictionary<string, Signal<Tuple<Animator, int>>> _animationEnded = new Dictionary<string, Signal<Tuple<Animator, int>>>();
		private Signal<Tuple<Animator, int>> _animatorStateChanged = new Signal<Tuple<Animator, int>>();

		public Signal<Tuple<Animator, int>> animatorStateChanged
		{
			get { return _animatorStateChanged; }
		}

		public void Trigger(string parameter)
		{
			if (!_locked.Contains(parameter))
			{
				_locked.Add(parameter);
			}
		}

		public bool IsLocked(string parameter)
		{
			return _locked.Contains(parameter);
		}

		public void BindAnimationEnded(string state, Action<Tuple<Animator, int>> callback)
		{
			Signal<Tuple<Animator, int>> ended;
			if (!_animationEnded.TryGetValue(state, out ended))
			{
				ended = new Signal<Tuple<Animator, int>>();
				_animationEnded[state] = ended;
			}
			ended.Bind(callback);
		}

		/// <summary>The animator left this state, whose animation was triggered by parameter: the parameter is
		/// unlocked and the state's end is told.</summary>
		public void EndAnimation(Animator animator, string state, string parameter)
		{
			_locked.Remove(parameter);
			Tuple<Animator, int> info = new Tuple<Animator, int>(animator, state.GetHashCode());
			_animatorStateChanged.Execute(info);
			Signal<Tuple<Animator, int>> ended;
			if (_animationEnded.TryGetValue(state, out ended))
			{
				ended.Execute(info);
			}
		}
	}
}
