using Ownion.Model;
using Prisaro.Type.Enum;
using System.Collections.Generic;
using Assets.Source.Type.Enum;
using UnityEngine;

namespace Prisaro.Model
{
	public class UIModel : IModel
	{
		private InteractiveUIEnum _currentLock = InteractiveUIEnum.NONE;
		private Dictionary<AnimatedUIEnum, Animator> _animatedUICollection = new Dictionary<AnimatedUIEnum, Animator>();

		public Dictionary<AnimatedUIEnum, Animator> animatedUICollection
		{
			get { return _animatedUICollection; }
		}

		public InteractiveUIEnum currentLock
		{
			get { return _currentLock; }
		}

		public void ActiveLockUI(InteractiveUIEnum part)
		{
			_currentLock = part;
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
