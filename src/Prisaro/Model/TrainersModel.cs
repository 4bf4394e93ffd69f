using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class TrainersModel : AbstractStateModel
	{
		private Dictionary<uint, Trainer> _trainers = new Dictionary<uint, Trainer>();
		private Dictionary<uint, HorseTraining> _trainings = new Dictionary<uint, HorseTraining>();
		private List<HorseTraining> _unSyncTrainings = new List<HorseTraining>();
		private int _trainerPurchaseCost;
		private Signal<bool> _modelIsReady = new Signal<bool>();

		public Dictionary<uint, Trainer> trainers
		{
			get { return _trainers; }
		}

		public Dictionary<uint, HorseTraining> trainings
		{
			get { return _trainings; }
		}

		public List<HorseTraining> unSyncTrainings
		{
			get { return _unSyncTrainings; }
		}

		public int trainerPurchaseCost
		{
			get { return _trainerPurchaseCost; }
			set { _trainerPurchaseCost = value; }
		}

		public Signal<bool> modelIsReady
		{
			get { return _modelIsReady; }
		}

		public Trainer GetTrainerById(uint trainerId)
		{
			Trainer trainer;
			_trainers.TryGetValue(trainerId, out trainer);
			return trainer;
		}

		public Trainer GetTrainerByIndex(int index)
		{
			foreach (Trainer trainer in _trainers.Values)
			{
				if (trainer.index == index)
				{
					return trainer;
				}
			}
			return null;
		}

		public HorseTraining GetUnsyncTrainingByTrainerId(uint trainerId)
		{
			HorseTraining training = _unSyncTrainings.Find(t => t.trainerId == trainerId);
			_unSyncTrainings.Remove(training);
			return training;
		}

		public Trainer PurchaseTrainer(uint trainerId, int trainerIndex)
		{
			Trainer trainer = new Trainer(trainerId, trainerIndex);
			_trainers[trainerId] = trainer;
			return trainer;
		}

		public override void Destroy()
		{
			base.Destroy();
			_modelIsReady.Dispose();
		}
	}
}
