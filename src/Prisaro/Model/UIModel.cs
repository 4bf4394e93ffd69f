using Ownion.Model;
using Prisaro.Type.Enum;
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.Model
{
	/// <summary>
	/// The parts of the UI: the animated ones, by what they animate.
	/// </summary>
	public class UIModel : IModel
	{
		private Dictionary<AnimatedUIEnum, Animator> _animatedUICollection = new Dictionary<AnimatedUIEnum, Animator>();

		public Dictionary<AnimatedUIEnum, Animator> animatedUICollection
		{
			get { return _animatedUICollection; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_animatedUICollection.Clear();
		}
	}
}
