using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class UpdateHorseConfidenceTimeProgressionController : AbstractController
	{
		private HorsesModel _horsesModel;

		public override void CreationComplete()
		{
			_horsesModel = GetModel<HorsesModel>();
		}

		public override void Execute()
		{
			Horse horse = _horsesModel.GetCurrentHorse();
			horse.confidenceTimeProgression += GetEvent<HorseEvent>().confidenceTimeProgression;
			while (horse.confidenceTimeProgression >= Horse.CONFIDENCE_TIME_PROGRESSION_THRESHOLD)
			{
				horse.confidenceTimeProgression -= Horse.CONFIDENCE_TIME_PROGRESSION_THRESHOLD;
				Dispatcher.Dispatch(new MVCEvent<bool>(HorseEvent.UPDATE_CONFIDENCE, true));
			}
		}
	}
}
