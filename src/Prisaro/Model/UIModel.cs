using Ownion.Model;
using Prisaro.Type.Enum;
using System.Collections.Generic;
using Assets.Source.Type.Enum;
using UnityEngine;

namespace Prisaro.Model
{
	/// <summary>
	/// The parts of the UI: the animated ones, by what they animate, and the part the UI is locked on.
	/// </summary>
	public class UIModel : IModel
	{
		private InteractiveUIEnum _currentLock = InteractiveUIEnum.NONE;
		private Dictionary<AnimatedUIEnum, Animator> _animatedUICollection = new Dictionary<AnimatedUIEnum, Animator>();

		public Dictionary<AnimatedUIEnum, Animator> animatedUICollection
		{
			get { return _animatedUICollection; }
		}

		/// <summary>The part of the UI that alone can be used while the UI is locked (NONE: not locked).</summary>
		public InteractiveUIEnum currentLock
		{
			get { return _currentLock; }
		}

		/// <summary>Locks the UI: only the part can be used.</summary>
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
