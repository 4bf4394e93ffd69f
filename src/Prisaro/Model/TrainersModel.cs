using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;

namespace Prisaro.Model
{
	/// <summary>
	/// The player's trainers, by index, and the trainings they run, by training id.
	/// </summary>
	public class TrainersModel : AbstractStateModel
	{
		private List<Trainer> _trainers = new List<Trainer>();
		private Dictionary<int, HorseTraining> _trainings = new Dictionary<int, HorseTraining>();

		public List<Trainer> trainers
		{
			get { return _trainers; }
		}

		public Dictionary<int, HorseTraining> trainings
		{
			get { return _trainings; }
		}

		public Trainer GetTrainerByIndex(int index)
		{
			return _trainers[index];
		}
	}
}
