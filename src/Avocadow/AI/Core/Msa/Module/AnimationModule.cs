using System;
using System.Collections.Generic;
using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public partial class AnimationModule : AbstractModule
	{
		private Animator _animator;
		private List<string> _locked = new List<string>();
		private Dictionary<string, Func<string>> _triggerStates = new Dictionary<string, Func<string>>();
		private Dictionary<string, float> _triggerLengths = new Dictionary<string, float>();
		private Dictionary<string, string> _playing = new Dictionary<string, string>();
		private Dictionary<string, float> _timeLeft = new Dictionary<string, float>();
		private Dictionary<string, Signal<Tuple<Animator, int>>> _animationEnded = new Dictionary<string, Signal<Tuple<Animator, int>>>();
		private Signal<Tuple<Animator, int>> _animatorStateChanged = new Signal<Tuple<Animator, int>>();

		public AnimationModule(Animator animator)
		{
			_animator = animator;
		}

		public Signal<Tuple<Animator, int>> animatorStateChanged
		{
			get { return _animatorStateChanged; }
		}

		public bool IsLocked(string animation)
		{
			return _locked.Contains(animation);
		}

		public void AddTrigger(string trigger, float length, Func<string> state)
		{
			_triggerStates[trigger] = state;
			_triggerLengths[trigger] = length;
		}

		public void Trigger(string trigger)
		{
			_animator.SetTrigger(trigger);
			Func<string> state;
			if (_triggerStates.TryGetValue(trigger, out state))
			{
				if (!_locked.Contains(trigger))
				{
					_locked.Add(trigger);
				}
				_playing[trigger] = state();
				_timeLeft[trigger] = _triggerLengths[trigger];
				StartAnimation(_animator, _playing[trigger]);
			}
		}

		public override void Update(Environment environment, float deltaTime)
		{
			foreach (string trigger in new List<string>(_timeLeft.Keys))
			{
				_timeLeft[trigger] -= deltaTime;
				if (_timeLeft[trigger] <= 0f)
				{
					_timeLeft.Remove(trigger);
					_locked.Remove(trigger);
					EndAnimation(_animator, _playing[trigger]);
				}
			}
		}

		public void BindAnimationEnded(string state, Action<Tuple<Animator, int>> callback)
		{
			Bind(_animationEnded, state, callback);
		}

		public void EndAnimation(Animator animator, string state)
		{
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
