using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class EnvironmentFxController : AbstractController
	{
		private EnvironmentFxModel _environmentFxModel;

		public override void CreationComplete()
		{
			_environmentFxModel = GetModel<EnvironmentFxModel>();
		}

		public override void Execute()
		{
			EnvironmentFxEvent fxEvent = GetEvent<EnvironmentFxEvent>();
			if (fxEvent.id == EnvironmentFxEvent.INITIALIZE)
			{
				_environmentFxModel.Initialize(fxEvent.blendingDuration, fxEvent.fog0, fxEvent.fog1);
			}
			else if (fxEvent.id == EnvironmentFxEvent.PAUSE)
			{
				_environmentFxModel.isPaused = fxEvent.isPaused;
			}
			else if (fxEvent.id == EnvironmentFxEvent.UPDATE_BLEND_FACTOR)
			{
				_environmentFxModel.SetTargetedBlendFactor(fxEvent.targetedBlendFactor, fxEvent.layerEffectName);
			}
		}
	}
}
