/*
 * Fills the trainers model once from a trainer event. Trainers are parsed into a dictionary keyed
 * by id; trainings are then parsed, given a cost and duration derived from their skill points,
 * linked to their trainer, and flagged as notified when already finished. Finally it caches the
 * trainer purchase cost, marks the model available and fires modelIsReady with true.
 */
using UnityEngine;
using System.Collections.Generic;
using Ownion;
using Ownion.Model;
using Ownion.Output;
using Ownion.Controller;
using Ownion.Event;

using Prisaro.Type;
using Prisaro.Model;
using Prisaro.Helper;
using Prisaro.Parser;

using Json.Parser;

namespace Prisaro.Controller
{
	public class InitializeTrainersController : AbstractController {
		private TrainersModel _trainersModel;
		private Service.LoadAssetService _loadAssetService;

		public InitializeTrainersController() {
		}

		public override void CreationComplete () {
			_trainersModel = GetModel<TrainersModel>();
			_loadAssetService = GetService<Service.LoadAssetService>();
		}

		public override void Execute () {
			
			// Repeated events leave the model unchanged, which also keeps Dictionary.Add from
			// throwing on ids already stored.
			if (_trainersModel.state == ModelState.AVAILABLE) {
				return;
			}
			
			Event.TrainerEvent evt = this.evt as Event.TrainerEvent;

			List<Trainer> trainers = TrainersParser.Parse(evt.trainers);

			for(int i=0; i<trainers.Count; i++)
			{
				_trainersModel.trainers.Add(trainers[i].id, trainers[i]);
			}

			List<HorseTraining> trainings = TrainingsParser.Parse(evt.trainings);

			for (int i=0; i<trainings.Count; i++) {
				HorseTraining training = trainings[i];
				training.cost = PassiveTrainingModel.trainingCost(training.skillpoints, _loadAssetService);
				training.duration = PassiveTrainingModel.trainingDuration(training.skillpoints, _loadAssetService);
				// Trainers must already be loaded above, because this looks each trainer up by the
				// training's trainerId.
				_trainersModel.GetTrainerById(training.trainerId).trainingId = training.id;
				_trainersModel.trainings.Add(trainings[i].id, trainings[i]);
				long td = Timestamp.now - training.trainingStart;
				
				// Remaining time is duration minus elapsed time. For example, a duration of 3600
				// with 4000 elapsed gives -400, so the training is over and marked notified.
				if (training.duration - td < 0) {
					training.notified = true;
				}
			}
			
			// Saving global setting value avoiding to load/parse game_info again
			_trainersModel.trainerPurchaseCost = GameSettingsParser.GetInt(GameSettingsParser.FIELD_TRAINER_PURCHASE_COST, _loadAssetService);

			_trainersModel.state = ModelState.AVAILABLE;
			_trainersModel.modelIsReady.Execute(true);
		}

		public override void Reset () {
		}
	}
}
