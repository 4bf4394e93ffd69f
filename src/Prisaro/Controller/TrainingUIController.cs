/*
 * Drives passive horse training from UI events: picking a trainer or a stat, going back, starting,
 * skipping or ending a training, and buying a trainer. Selections are stored in
 * PassiveTrainingModel and announced through its signals. A start builds a HorseTraining from
 * those selections, parks it in the trainers model's unsynced list and posts it to the server. The
 * server callbacks register the training under the returned id, update horse, trainer and currency
 * state, and clear the model's busy flag. Skip and end share one route and one callback, which
 * reads the event stored in _trainingEvent.
 */
using System.Collections.Generic;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Service;
using Json.Parser;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Controller
{
	public class TrainingUIController : AbstractController
	{
		private PassiveTrainingModel _passiveTrainingModel;
		private UserModel _userModel;
		private TrainersModel _trainersModel;
		private NetworkService _networkService;
		private HorsesModel _horsesModel;
		private CurrencyModel _currencyModel;
		
		/// <summary>
		/// Kept after a PURCHASE event; only the request built in Execute reads it.
		/// </summary>
		private TrainerEvent _trainerEvent;
		/// <summary>
		/// Set by the SKIP and END branches and read later by OnSendTrainingSkipSucceed, so the
		/// callback uses whichever of those events was stored last.
		/// </summary>
		private TrainingEvent _trainingEvent;
		
		private PreviewModel _previewModel;
		private PlayerModel _playerModel;
		
		private LoadAssetService _loadAssetService;
		
		/// <summary>
		/// Parameter key under which the purchase request sends the trainer index.
		/// </summary>
		private static readonly string TRAINER_INDEX = "trainer_index";

		public override void CreationComplete()
		{
			_passiveTrainingModel = GetModel<PassiveTrainingModel>();
			_userModel = GetModel<UserModel>();
			_trainersModel = GetModel<TrainersModel>();
			_networkService = GetService<NetworkService>();
			_horsesModel = GetModel<HorsesModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_previewModel = GetModel<PreviewModel>();
			_playerModel = GetModel<PlayerModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			if (evt.id == TrainerEvent.UI_SELECT)
			{
				SelectTrainer(GetEvent<TrainerEvent>().trainer);
			}
			
			else if (evt.id == TrainingEvent.UI_SELECT_TRAINING)
			{
				SelectTraining(GetEvent<TrainingEvent>().type);
			}
			
			else if (evt.id == TrainingEvent.UI_BACK)
			{
				// Zero clears the trainer selection before the back signal fires.
				_passiveTrainingModel.currentSelectedTrainerId = 0;
				_passiveTrainingModel.trainingPressBack.Execute(true);
			}
			
			else if (evt.id == TrainingEvent.START)
			{
				// Stays true until OnSendTrainHorseSucceed clears it.
				_passiveTrainingModel.busy = true;
				
				bool wasTutorial = GetEvent<TrainingEvent>().tutorial;
				
				// If the horse being ridden is the paddock horse, a new horse to ride is picked,
				// and the horse, user and player models are pointed at it; the training below
				// still uses the paddock horse.
				if (_horsesModel.GetCurrentHorse().id == _horsesModel.GetCurrentPaddockHorse().id)
				{
					_horsesModel.currentHorseId = _horsesModel.GetNewHorseToRide().id;
					_userModel.activeHorseId = (int)_horsesModel.currentHorseId;
					_horsesModel.currentPaddockHorseId = _horsesModel.GetCurrentPaddockHorse().id;
					_playerModel.currentHorse = _horsesModel.GetCurrentHorse();
				}
				
				_previewModel.SetPreviewType(PreviewEnum.HORSE_ONLY, true, false);

				Horse horse = _horsesModel.GetCurrentPaddockHorse();
				
				// The trainer, stat type and level read here were stored by SelectTrainer and
				// SelectTraining, so those events have to be handled before START.
				uint trainerId = _passiveTrainingModel.currentSelectedTrainerId;
				
				int type = (int)_passiveTrainingModel.currentSelectedTraining;
				
				int level = _passiveTrainingModel.selectedLevelTraining;
				
				int startTime = Timestamp.now;
				
				// Skill points needed to reach the next level come from the stat level and its
				// current skill points; cost and duration are both derived from this one figure.
				int skillpoints = Horse.ComputeSkillPointToNextLevel(level, _passiveTrainingModel.selectedSkillpointTraining);
				
				HorseTraining horseTraining = new HorseTraining();
				
				horseTraining.trainerId = trainerId;
				horseTraining.horseId = horse.id;
				horseTraining.trainingType = type;
				horseTraining.trainingStart = startTime;
				horseTraining.skillpoints = skillpoints;
				// A tutorial training costs 0, while its duration is computed the same way as for
				// any other training.
				horseTraining.cost = wasTutorial ? 0 : PassiveTrainingModel.trainingCost(skillpoints, _loadAssetService);
				horseTraining.duration = PassiveTrainingModel.trainingDuration(skillpoints, _loadAssetService);
				horseTraining.tutorial = wasTutorial;
				
				// Held in the unsynced list until the server replies; OnSendTrainHorseSucceed
				// finds it again by trainer id, so this lookup relies on one pending training per
				// trainer.
				_trainersModel.unSyncTrainings.Add(horseTraining);

				var parameters = new Dictionary<string, string>
				{
					{ "skillpoints", horseTraining.skillpoints.ToString() },
					{ "type", horseTraining.trainingType.ToString() },
					{ "tutorial", wasTutorial?"1":"0" }
				};

				// The route takes horse id then trainer id; the tutorial flag travels as "1" or
				// "0".
				_networkService.SendRequest(NetworkRouteName.HORSE_TRAINING, new object[]{ horseTraining.horseId, horseTraining.trainerId }, parameters, OnSendTrainHorseSucceed);
			}
			
			else if (evt.id == TrainingEvent.SKIP)
			{
				Dictionary<string, string> parameters;

				_trainingEvent = GetEvent<TrainingEvent>();
				
				// The training is found through the training id stored on the event's trainer.
				HorseTraining horseTraining = _trainersModel.trainings[_trainingEvent.trainer.trainingId];
				
				parameters = new Dictionary<string, string>
				{
					{ "skip", "1" },
					{ "tutorial", horseTraining.tutorial?"1":"0" }
				};
				
				// Skip sends skip=1 on the same route and callback that the END branch uses with
				// skip=0.
				_networkService.SendRequest(NetworkRouteName.HORSE_TRAINING_SKIP, new object[]{ horseTraining.horseId, horseTraining.id }, parameters, OnSendTrainingSkipSucceed);
			}
			
			else if (evt.id == TrainingEvent.END)
			{
				_trainingEvent = GetEvent<TrainingEvent>();
				
				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{ "skip", "0" }
				};

				HorseTraining horseTraining = _trainersModel.trainings[_trainingEvent.trainer.trainingId];
				
				_networkService.SendRequest(NetworkRouteName.HORSE_TRAINING_SKIP, new object[]{ horseTraining.horseId, horseTraining.id }, parameters, OnSendTrainingSkipSucceed);
			}
			
			else if (evt.id == TrainerEvent.PURCHASE)
			{
				_trainerEvent = GetEvent<TrainerEvent>();

				Dictionary<string, string> parameters = new Dictionary<string, string>
				{
					{ TRAINER_INDEX, _trainerEvent.trainerIndex.ToString() }
				};

				// The purchase is addressed by player id; OnTrainerPurchaseSuccess clears busy
				// when the reply arrives.
				_networkService.SendRequest(NetworkRouteName.TRAINER_PURCHASE, new object[]{ _userModel.playerId }, parameters, OnTrainerPurchaseSuccess);
			}
		}

		private void SelectTrainer(Trainer trainer)
		{
			_passiveTrainingModel.currentSelectedTrainerId = trainer.id;

			_passiveTrainingModel.trainingTrainerChanged.Execute(_passiveTrainingModel.currentSelectedTrainerId);
		}
		
		/// <summary>
		/// Stores the chosen stat and the current paddock horse, then copies that stat's level and
		/// skill points from the horse. A stat other than JUMP, SPEED or STAMINA leaves both at 0.
		/// For example, SPEED on a horse with speed 3 and speedSkillPoint 40 stores level 3 and
		/// skill points 40 before the type and level signals fire.
		/// </summary>
		private void SelectTraining(HorseStatEnum type)
		{
			_passiveTrainingModel.currentSelectedTraining = type;

			_passiveTrainingModel.currentSelectedHorse = _horsesModel.GetCurrentPaddockHorse();

			int level = 0;
			
			int skillpoint = 0;
			
			switch (_passiveTrainingModel.currentSelectedTraining)
			{
				case HorseStatEnum.JUMP:
					level = _passiveTrainingModel.currentSelectedHorse.jump;
					skillpoint = _passiveTrainingModel.currentSelectedHorse.jumpSkillPoint;
					break;
				
				case HorseStatEnum.SPEED:
					level = _passiveTrainingModel.currentSelectedHorse.speed;
					skillpoint = _passiveTrainingModel.currentSelectedHorse.speedSkillPoint;
					break;
				
				case HorseStatEnum.STAMINA:
					level = _passiveTrainingModel.currentSelectedHorse.stamina;
					skillpoint = _passiveTrainingModel.currentSelectedHorse.staminaSkillPoint;
					break;
			}

			_passiveTrainingModel.selectedLevelTraining = level;
			_passiveTrainingModel.selectedSkillpointTraining = skillpoint;
			
			_passiveTrainingModel.trainingTypeChanged.Execute(_passiveTrainingModel.currentSelectedTraining);
			_passiveTrainingModel.trainingLevelChanged.Execute(_passiveTrainingModel.selectedLevelTraining);
		}
		
		/// <summary>
		/// Matches the reply to the pending training through the returned trainer id, gives it the
		/// server's training id, links the trainer and horse to that id, and adds it to trainings
		/// under it.
		/// </summary>
		private void OnSendTrainHorseSucceed(JSON resultJson)
		{
			uint trainingId = resultJson.ToUInt32("horse_training_id");
			
			uint trainerId = resultJson.ToUInt32("trainer_id");

			HorseTraining horseTraining = _trainersModel.GetUnsyncTrainingByTrainerId(trainerId);
			
			horseTraining.id = trainingId;

			Trainer trainer = _trainersModel.trainers[trainerId];
			
			trainer.trainingId = trainingId;
			
			Horse horse = _horsesModel.GetHorseById(horseTraining.horseId);
			
			horse.trainingId = trainingId;
			
			_trainersModel.trainings.Add(horseTraining.id, horseTraining);
			
			// The soft currency balance is set to the value the server returns; the cost is not
			// subtracted locally.
			_currencyModel.SetSoftCurrency(resultJson.ToInt("soft_currency"), SourceType.TRAINING_START);
			
			_passiveTrainingModel.trainingStarted.Execute(trainer.index);
			
			uint activeHorseId = resultJson.ToUInt32("active_horse_id");
			// The server's active horse wins: if it differs from the local current horse, the
			// horse, player and user models are repointed to it.
			if (_horsesModel.GetCurrentHorse().id != activeHorseId)
			{
				_horsesModel.currentHorseId = activeHorseId;
				_playerModel.currentHorse = _horsesModel.GetCurrentHorse();
				_userModel.activeHorseId = (int)_horsesModel.currentHorseId;
			}

			_passiveTrainingModel.busy = false;
		}
		
		private void OnSendTrainingSkipSucceed(JSON resultJson)
		{
			// Relies on _trainingEvent having been set by the SKIP or END branch that sent this
			// request.
			Trainer trainer = _trainingEvent.trainer;
			
			HorseTraining horseTraining = _trainersModel.trainings[trainer.trainingId];

			Horse horse = _horsesModel.GetHorseById(horseTraining.horseId);
			
			// Skill points arrive as an array read in the order jump, speed, stamina; a reply with
			// fewer than three entries throws IndexOutOfRangeException.
			int[] skillpoints = resultJson.ToArray<int>("skillpoints");
			horse.jumpSkillPoint = skillpoints[0];
			horse.speedSkillPoint = skillpoints[1];
			horse.staminaSkillPoint = skillpoints[2];

			Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
			
			// Hard currency is updated only when the reply includes it.
			if (resultJson.fields.ContainsKey("hard_currency"))
			{
				_currencyModel.SetHardCurrency(resultJson.ToInt("hard_currency"), SourceType.TRAINING_SKIP_TIMER);
			}
			
			// trainingEnded fires before the trainer's and horse's training ids are reset to 0, so
			// listeners can still read them.
			_passiveTrainingModel.trainingEnded.Execute(trainer.index);
			
			horse.trainingId = 0;
			
			trainer.trainingId = 0;

			_passiveTrainingModel.busy = false;
			
			// The training is removed under its own id, and the stored event is then dropped.
			_trainersModel.trainings.Remove(horseTraining.id);
			
			_trainingEvent = null;
		}
		
		/// <summary>
		/// Registers the bought trainer from the reply's id and index, sets hard currency to the
		/// returned balance, then announces the trainer and clears busy.
		/// </summary>
		private void OnTrainerPurchaseSuccess( JSON resultJson )
		{
			Trainer trainer = _trainersModel.PurchaseTrainer(resultJson.ToUInt32("trainer_id"), resultJson.ToInt("trainer_index"));
			
			_currencyModel.SetHardCurrency(resultJson.ToInt("hard_currency"), SourceType.TRAINER_PURCHASE);

			_passiveTrainingModel.trainerPurchased.Execute(trainer);
			
			_passiveTrainingModel.busy = false;
		}
	}
}
