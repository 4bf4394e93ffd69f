using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Signal;
using UnityEngine;

namespace Prisaro.AiScript
{
	public class CatchAgentReactiveBehaviour : AbstractReactiveBehaviour
	{
		private Agent _catcher;
		private float _catchTime;
		private float _catchRadius;
		private float _decreaseScale;
		private Signal<float> _catching;
		private float _progress;

		public CatchAgentReactiveBehaviour(Agent catcher, float catchTime, float catchRadius, float decreaseScale, Signal<float> catching)
		{
			_catcher = catcher;
			_catchTime = catchTime;
			_catchRadius = catchRadius;
			_decreaseScale = decreaseScale;
			_catching = catching;
		}

		public override void Update(Agent owner, Environment environment, float deltaTime)
		{
			float step = _catchTime > 0f ? deltaTime / _catchTime : 1f;
			float progress = _progress;
			if (Vector3.Distance(owner.position, _catcher.position) <= _catchRadius)
			{
				progress = Mathf.Clamp(progress + step, 0f, 1f);
			}
			else
			{
				progress = Mathf.Clamp(progress - step * _decreaseScale, 0f, 1f);
			}
			if (progress != _progress)
			{
				_progress = progress;
				_catching.Execute(progress);
			}
			if (_progress >= 1f)
			{
				module.RemoveBehaviour(this);
			}
		}
	}
}
