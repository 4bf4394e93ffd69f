using Ownion.Model;
using Prisaro.Type.Enum;
using Signal;
using System.Collections.Generic;
using Assets.Source.Type.Enum;
using UnityEngine;

namespace Prisaro.Model
{
	public class UIModel : IModel
	{
		private InteractiveUIEnum _currentLock = InteractiveUIEnum.NONE;
		private Dictionary<AnimatedUIEnum, Animator> _animatedUICollection = new Dictionary<AnimatedUIEnum, Animator>();
		private Dictionary<InteractiveUIEnum, RectTransform> _uiParts = new Dictionary<InteractiveUIEnum, RectTransform>();
		private Dictionary<InteractiveUIEnum, List<RectTransform>> _uiMasks = new Dictionary<InteractiveUIEnum, List<RectTransform>>();
		private List<RectTransform> _onlyActivableUIPart;
		private Signal<InteractiveUIEnum> _interactivePartAdded = new Signal<InteractiveUIEnum>();

		public Dictionary<AnimatedUIEnum, Animator> animatedUICollection
		{
			get { return _animatedUICollection; }
		}

		public InteractiveUIEnum currentLock
		{
			get { return _currentLock; }
		}

		public List<RectTransform> onlyActivableUIPart
		{
			get { return _onlyActivableUIPart; }
		}

		public Signal<InteractiveUIEnum> interactivePartAdded
		{
			get { return _interactivePartAdded; }
		}

		public void RegisterUIPart(InteractiveUIEnum part, RectTransform rectTransform)
		{
			_uiParts[part] = rectTransform;
			_interactivePartAdded.Execute(part);
		}

		public void RegisterUIMask(InteractiveUIEnum part, List<RectTransform> masks)
		{
			_uiMasks[part] = masks;
			_interactivePartAdded.Execute(part);
		}

		public bool UIPartExists(InteractiveUIEnum part)
		{
			return _uiParts.ContainsKey(part) || _uiMasks.ContainsKey(part);
		}

		public RectTransform GetUIPart(InteractiveUIEnum part)
		{
			RectTransform rectTransform;
			_uiParts.TryGetValue(part, out rectTransform);
			return rectTransform;
		}

		public void ActiveLockUI(InteractiveUIEnum part)
		{
			_currentLock = part;
			_onlyActivableUIPart = new List<RectTransform>();
			if (_uiMasks.ContainsKey(part))
			{
				_onlyActivableUIPart.AddRange(_uiMasks[part]);
			}
			else if (_uiParts.ContainsKey(part))
			{
				_onlyActivableUIPart.Add(_uiParts[part]);
			}
		}

		public void FreeUILock()
		{
			_currentLock = InteractiveUIEnum.NONE;
			_onlyActivableUIPart = null;
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_animatedUICollection.Clear();
			_uiParts.Clear();
			_uiMasks.Clear();
			_interactivePartAdded.Dispose();
		}
	}
}
