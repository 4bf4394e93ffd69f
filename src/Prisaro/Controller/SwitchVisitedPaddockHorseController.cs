/*
 * Makes the horse whose id an event carries the current horse of the visited paddock.
 */
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SwitchVisitedPaddockHorseController : AbstractController
	{
		private VisitingPaddockModel _visitingPaddockModel;

		public SwitchVisitedPaddockHorseController() : base()
		{
		}

		public override void CreationComplete()
		{
			_visitingPaddockModel = GetModel<VisitingPaddockModel>();
		}

		public override void Execute()
		{
			// The cast assumes the event is an MVCEvent<uint>; any other event type throws
			// InvalidCastException here.
			uint horseId = ((MVCEvent<uint>) evt).content;

			_visitingPaddockModel.SetCurrentHorseById(horseId);
		}

		public override void Reset()
		{
		}
	}
}
