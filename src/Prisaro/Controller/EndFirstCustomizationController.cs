/*
 * Fires the FirstCustomizationModel ended signal with true when the event is
 * FirstCustomizationEvent.ENDED. Any other event id routed here is ignored.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class EndFirstCustomizationController : AbstractController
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
			if(evt.id == FirstCustomizationEvent.ENDED)
			{
				_firstCustomizationModel.ended.Execute(true);
			}
		}
	}
}
