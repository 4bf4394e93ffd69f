/*
 * Moves the first-customization flow forward one step each time it runs by incrementing the
 * model's current step index. It does this whatever the event id is, and no upper bound is applied
 * here.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class FirstCustomizationNextStepController : AbstractController
	{
		private FirstCustomizationModel _firstCustomizationModel;

		public override void CreationComplete()
		{
			_firstCustomizationModel = GetModel<FirstCustomizationModel>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			_firstCustomizationModel.currentStepIdx++;
		}
	}
}
