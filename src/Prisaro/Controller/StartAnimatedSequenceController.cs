/*
 * Starts, on the shared AnimatedSequenceModel, the animated sequence named by the event's payload.
 */
using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Type.Enum;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class StartAnimatedSequenceController : AbstractController
	{
		private AnimatedSequenceModel _animatedSequenceModel;

		public override void CreationComplete()
		{
			_animatedSequenceModel = GetModel<AnimatedSequenceModel>();
		}

		public override void Execute()
		{
			// The cast goes through object to the generic MVCEvent; an event not created as
			// MVCEvent<AnimatedSequenceEnum> throws InvalidCastException here.
			AnimatedSequenceEnum animationEnum = ((MVCEvent<AnimatedSequenceEnum>)(object)evt).content;
			
			_animatedSequenceModel.StartAnimation(animationEnum);
		}

		public override void Reset()
		{
		}
	}
}
