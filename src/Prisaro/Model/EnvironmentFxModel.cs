using Ownion.Model;
using Prisaro.Asset;
using Signal;

namespace Prisaro.Model
{
	public class EnvironmentFxModel : IModel
	{
		private FogParameters _fog;
		private FogParameters _fog0;
		private FogParameters _fog1;
		private float _blendingDuration;
		private float _blendFactor;
		private float _targetedBlendFactor;
		private bool _isPaused;
		private Signal<FogParameters> _fogChanged = new Signal<FogParameters>();

		public FogParameters fog
		{
			get { return _fog; }
			set
			{
				_fog = value;
				_fogChanged.Execute(value);
			}
		}

		public Signal<FogParameters> fogChanged
		{
			get { return _fogChanged; }
		}

		public bool isPaused
		{
			get { return _isPaused; }
			set { _isPaused = value; }
		}

		public bool isBlending
		{
			get { return _fog0 != null && _fog1 != null; }
		}

		public void Initialize(float blendingDuration, FogParameters fog0, FogParameters fog1)
		{
			_blendingDuration = blendingDuration;
			_fog0 = fog0;
			_fog1 = fog1;
			_blendFactor = 0f;
			_targetedBlendFactor = 0f;
			if (isBlending)
			{
				fog = FogParameters.Blend(_fog0, _fog1, _blendFactor);
			}
		}

		public void SetTargetedBlendFactor(float targetedBlendFactor, string layerEffectName)
		{
			_targetedBlendFactor = targetedBlendFactor < 0f ? 0f : (targetedBlendFactor > 1f ? 1f : targetedBlendFactor);
		}

		public void Blend(float deltaTime)
		{
			if (_isPaused || !isBlending || _blendFactor == _targetedBlendFactor)
			{
				return;
			}
			float step = _blendingDuration > 0f ? deltaTime / _blendingDuration : 1f;
			if (_blendFactor < _targetedBlendFactor)
			{
				_blendFactor = System.Math.Min(_blendFactor + step, _targetedBlendFactor);
			}
			else
			{
				_blendFactor = System.Math.Max(_blendFactor - step, _targetedBlendFactor);
			}
			fog = FogParameters.Blend(_fog0, _fog1, _blendFactor);
		}

		public void Reset()
		{
			_fog0 = null;
			_fog1 = null;
			_blendFactor = 0f;
			_targetedBlendFactor = 0f;
			_isPaused = false;
		}

		public void Destroy()
		{
			_fogChanged.Dispose();
		}
	}
}
