/*
 * Stops the sequence AnimatedSequenceModel is playing. The event's content is not read, so any
 * event routed here has the same effect.
 */
using Ownion.Controller;
using Ownion.Model;
using Prisaro.Type.Enum;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class StopAnimatedSequenceController : AbstractController
	{
		private AnimatedSequenceModel _animatedSequenceModel;

		public override void CreationComplete()
		{
			_animatedSequenceModel = GetModel<AnimatedSequenceModel>();
		}

		public override void Execute()
		{
			_animatedSequenceModel.StopAnimation();
		}

		public override void Reset()
		{
		}
	}
}
