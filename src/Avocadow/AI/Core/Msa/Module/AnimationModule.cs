using System;
using System.Collections.Generic;
using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class AnimationModule : AbstractModule
	{
		private List<string> _locked = new List<string>();
		private Dictionary<string, Signal<Tuple<Animator, int>>> _animationEnded = new Dictionary<string, Signal<Tuple<Animator, int>>>();
		private Signal<Tuple<Animator, int>> _animatorStateChanged = new Signal<Tuple<Animator, int>>();

		public List<string> locked
		{
			get { return _locked; }
		}

		public Signal<Tuple<Animator, int>> animatorStateChanged
		{
			get { return _animatorStateChanged; }
		}

		public bool IsLocked(string animation)
		{
			return _locked.Contains(animation);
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
