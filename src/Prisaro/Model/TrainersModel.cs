using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The player's trainers by id, the trainings under way by id, the trainings asked of the server and not
	/// answered yet, and the price of a new trainer. AVAILABLE once filled; modelIsReady tells it.
	/// </summary>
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

		/// <summary>Trainings started here, waiting for the server's id.</summary>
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

		/// <summary>Takes out the trainer's training that waited for the server's answer.</summary>
		public HorseTraining GetUnsyncTrainingByTrainerId(uint trainerId)
		{
			HorseTraining training = _unSyncTrainings.Find(delegate(HorseTraining t) { return t.trainerId == trainerId; });
			_unSyncTrainings.Remove(training);
			return training;
		}

		/// <summary>The trainer the server sold the player.</summary>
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
